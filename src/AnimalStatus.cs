/// <summary>
/// States that Animal.GetAnimalStatus reports; hunger is checked before time.
/// </summary>
public enum AnimalStatus
{
    Hungry,
    Producing,
    Collect
}
