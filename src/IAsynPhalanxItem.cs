/// <summary>
/// An item that AsynPhalanx lays out; it holds the data it shows.
/// </summary>
public interface IAsynPhalanxItem<TData>
{
    TData data { get; set; }
}
