/*
 * Open adds the static bonus entries to FeedController's list, calls and then clears the one-shot
 * Exit listeners, and closes the top panel.
 */
using System;

public class PanelBoxBonus : PanelBase
{
    public static int[] bonus;
    public static event Action Exit;

    // values are animal type + 1
    public void Open()
    {
        AudioManager.instance.PlaySound(SoundName.BonusGet);
        FeedController.bonus.AddRange(bonus);
        if (Exit != null)
        {
            Exit();
        }
        Exit = null;
        PanelManager.instance.ExitPanel();
    }
}
