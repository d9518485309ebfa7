/*
 * Tracks one farm animal's feeding and production in DataManager under its type and index, and
 * keeps the animal wandering. SetAnimal must come first, because status, Feed and Collect all read
 * those two keys. Feed clears hunger, which starts the production clock. Collect pays silver by
 * type and makes the animal hungry again. Start begins an endless coroutine of random local moves.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class Animal : MonoBehaviour
{
    public GameObject feedGo;
    private int animalType;
    private int animalIndex;

    void Start()
    {
        StartCoroutine(MoveAni());
    }

    public void SetAnimal(int type, int index)
    {
        animalType = type;
        animalIndex = index;
    }

    public AnimalStatus GetAnimalStatus()
    {
        if (DataManager.GetAnimalHungry(animalType, animalIndex))
        {
            return AnimalStatus.Hungry;
        }
        // Hunger is checked first, so a hungry animal never reads Collect. Otherwise it turns from
        // Producing to Collect 150 minutes after it was fed.
        if ((System.DateTime.Now - DataManager.GetAnimalTime(animalType, animalIndex)).TotalHours >= 2.5)
        {
            return AnimalStatus.Collect;
        }
        return AnimalStatus.Producing;
    }

    public void Feed()
    {
        DataManager.SetAnimalHungry(animalType, animalIndex, false);
        feedGo.SetActive(true);
        Invoke("EatOver", 2f);
    }

    void EatOver()
    {
        feedGo.SetActive(false);
    }

    public void Collect()
    {
        DataManager.ChangeSliverCount(FeedController.animalProducing[animalType]);
        DataManager.SetAnimalHungry(animalType, animalIndex, true);
    }

    public IEnumerator MoveAni()
    {
        while (true)
        {
            float time = Random.Range(2f, 4f);
            transform.DOLocalMove(new Vector3(Random.Range(-150, 150), Random.Range(-150, 150)), time).Play();
            yield return new WaitForSeconds(time + 1f);
        }
    }
}
