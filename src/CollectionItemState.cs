/// <summary>
/// Close: no fragments yet; Progress: some; Success: all fragments collected; Open: bought.
/// </summary>
public enum CollectionItemState
{
	Close,
	Progress,
	Success,
	Open
}
