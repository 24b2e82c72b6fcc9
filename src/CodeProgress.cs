/// <summary>
/// Adapts the SevenZip progress callback to a delegate: SetProgress is ignored and
/// SetProgressPercent passes both sizes straight to the stored delegate.
/// </summary>
public class CodeProgress : SevenZip.ICodeProgress
{
	public delegate void ProgressDelegate(long fileSize, long processSize);

	public ProgressDelegate m_ProgressDelegate;

	public CodeProgress(ProgressDelegate del)
	{
		m_ProgressDelegate = del;
	}

	public void SetProgress(long inSize, long outSize)
	{
	}
	public void SetProgressPercent(long fileSize, long processSize) 
	{
        m_ProgressDelegate(fileSize, processSize);
	}
}
