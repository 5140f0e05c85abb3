using System.Collections.Generic;

/// <summary>
/// The family account of a login that holds several child profiles: its holder, subscription and
/// the profiles (filled by JsonParserCustom.ParserGetUserInfo).
/// </summary>
public class ObjectUserManager
{
	// Store through which the subscription was bought.
	public enum SubscriptionPlatform
	{
		Web,
		Orange,
		Movistar,
		GooglePlay,
		AppleStore,
		Amazon,
		SamsungApps,
		Naranya,
		Claro,
		Tigo,
		Alcatel
	}

	//**********
	// ATTRIBUTES
	//**********
	private string email;
	private string firstName;
	private string surName;
	private string mobile;
	private string expireDateSubscription;
	private string idSubscriptionNaranya;
	private bool isSubscription;
	private bool isTrial;
	// A purchase is waiting to be sent to the server.
	private bool pendingPurchaseSendServer;
	private List<Enano> myListProfiles = new List<Enano>();
	public SubscriptionPlatform subscriptionPlatform = SubscriptionPlatform.Web;

	//**********
	// GETTER AND SETTER
	//**********
	public string Email
	{
		get { return email; }
		set { email = value; }
	}

	public string FirstName
	{
		get { return firstName; }
		set { firstName = value; }
	}

	public string SurName
	{
		get { return surName; }
		set { surName = value; }
	}

	public string Mobile
	{
		get { return mobile; }
		set { mobile = value; }
	}

	public string ExpireDateSubscription
	{
		get { return expireDateSubscription; }
		set { expireDateSubscription = value; }
	}

	public string IdSubscriptionNaranya
	{
		get { return idSubscriptionNaranya; }
		set { idSubscriptionNaranya = value; }
	}

	public bool IsSubscription
	{
		get { return isSubscription; }
		set { isSubscription = value; }
	}

	public bool IsTrial
	{
		get { return isTrial; }
		set { isTrial = value; }
	}

	public bool PendingPurchaseSendServer
	{
		get { return pendingPurchaseSendServer; }
		set { pendingPurchaseSendServer = value; }
	}

	public List<Enano> MyListProfiles
	{
		get { return myListProfiles; }
		set { myListProfiles = value; }
	}
}
