/// <summary>
/// A purchase or subscription waiting to be sent to the platform: what was bought, its receipt and
/// the operator ids. Every string starts empty, so a purchase never loaded compares as empty.
/// </summary>
public class ObjectPurchase
{
	//**********
	// ATTRIBUTES
	//**********
	private string platform = string.Empty;
	private string sku = string.Empty;
	private string receipt = string.Empty;
	private string user_email = string.Empty;
	private string user_access_token = string.Empty;
	private string id_subscription = string.Empty;
	private string id_customer = string.Empty;
	private string id_trx = string.Empty;
	private string id_checkout = string.Empty;
	/// <summary>
	/// The three charge fields are plain strings; nothing here parses or checks them, so they hold
	/// whatever text the setter was given.
	/// </summary>
	private string first_charge_subscription = string.Empty;
	private string last_charge_subscription = string.Empty;
	private string next_charge_subscription = string.Empty;
	/// <summary>
	/// Reads false until a setter marks the purchase as a subscription, since bool fields start
	/// false.
	/// </summary>
	private bool isSubcription;

	//**********
	// GETTER AND SETTER
	//**********
	public string Platform { get { return platform; } set { platform = value; } }
	/// <summary>
	/// Each property reads and writes its field directly, with no checks, so assigning null
	/// replaces the empty default and later reads return null.
	/// </summary>
	public string Sku { get { return sku; } set { sku = value; } }
	public string Receipt { get { return receipt; } set { receipt = value; } }
	public string User_email { get { return user_email; } set { user_email = value; } }
	public string User_access_token { get { return user_access_token; } set { user_access_token = value; } }
	/// <summary>
	/// The subscription, customer, transaction and checkout ids are independent strings; setting
	/// one never clears or fills another.
	/// </summary>
	public string Id_subscription { get { return id_subscription; } set { id_subscription = value; } }
	public string Id_customer { get { return id_customer; } set { id_customer = value; } }
	public string Id_trx { get { return id_trx; } set { id_trx = value; } }
	public string Id_checkout { get { return id_checkout; } set { id_checkout = value; } }
	public string First_charge_subscription { get { return first_charge_subscription; } set { first_charge_subscription = value; } }
	public string Last_charge_subscription { get { return last_charge_subscription; } set { last_charge_subscription = value; } }
	public string Next_charge_subscription { get { return next_charge_subscription; } set { next_charge_subscription = value; } }
	/// <summary>
	/// Unlike the strings, this flag has no empty state to compare against, so an unloaded purchase
	/// and a loaded non-subscription both read false.
	/// </summary>
	public bool IsSubcription { get { return isSubcription; } set { isSubcription = value; } }
}
