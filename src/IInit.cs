/// <summary>
/// Declares two interfaces with a single method each, Init and Step, both taking and returning
/// nothing.
/// </summary>
public interface IInit
{
    void Init();
}

public interface IStep
{
    void Step();
}
