/// <summary>
/// Special kinds of product. 0 is an ordinary product, neither premium nor from an automatic machine.
/// </summary>
public enum ProductType
{
	Premium = 1,
	Automation
}
