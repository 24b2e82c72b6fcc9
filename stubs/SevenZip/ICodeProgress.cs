// Library stand-in: the LZMA SDK's progress interface, SevenZip.ICodeProgress.
namespace SevenZip
{
    public interface ICodeProgress
    {
        void SetProgress(long inSize, long outSize);
    }
}
