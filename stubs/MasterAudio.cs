// Stand-in for DarkTonic's MasterAudio, the game's sound plug-in, a device: it plays nothing.
namespace DarkTonic.MasterAudio
{
    public class MasterAudio
    {
        public static void PlaySound(string sType)
        {
        }
    }
}
