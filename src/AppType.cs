/// <summary>
/// Enum with two app variants, GooglePlay_iOsFree and Amazon_iOsFull.
/// </summary>
public enum AppType
{
	GooglePlay_iOsFree, 
	Amazon_iOsFull, 
}
