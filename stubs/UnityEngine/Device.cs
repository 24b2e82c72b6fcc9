// Engine stand-in: Handheld, the phone's own functions; there is no phone here, so vibrating does nothing.
namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate()
        {
        }
    }
}
