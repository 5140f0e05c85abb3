/// <summary>
/// A product of the operator store (Naranya and the like): its sku, id, texts, local price and
/// whether the user already holds it.
/// </summary>
public class ObjectItemStore
{
	public enum typeItemStore
	{
		InApp_Consumable,
		InApp_Non_Consumable
	}

	//**********
	// ATTRIBUTES
	//**********
	private string sku = string.Empty;
	private string idItem = string.Empty;
	private string name = string.Empty;
	private string description = string.Empty;
	private string price = string.Empty;
	private bool isPurchased;
	private typeItemStore type;

	//**********
	// GETTER AND SETTER
	//**********
	public string Sku { get { return sku; } set { sku = value; } }
	public string IdItem { get { return idItem; } set { idItem = value; } }
	public string Name { get { return name; } set { name = value; } }
	public string Description { get { return description; } set { description = value; } }
	public string Price { get { return price; } set { price = value; } }
	public bool IsPurchased { get { return isPurchased; } set { isPurchased = value; } }
	public typeItemStore TypeItemStore { get { return type; } set { type = value; } }
}
