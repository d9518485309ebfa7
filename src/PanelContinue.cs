public class PanelContinue : PanelBase
{
    public static int[] spinBonus = new int[3];
}
