namespace com.u3d.bases.display.controler
{
    public class PlayerControler : ActionControler
    {
    }
}
