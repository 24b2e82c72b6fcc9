// Library stand-in: DOTween's delegate types (DG.Tweening), which the code names but never calls.
namespace DG.Tweening
{
    public delegate void TweenCallback();
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<T>();

    public delegate void DOSetter<T>(T pNewValue);
}
