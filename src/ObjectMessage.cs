/// <summary>
/// Inbox message; it may point to a battle, such as a challenge from another player.
/// </summary>
public class ObjectMessage {

	public ObjectMessage()
	{
	}
	//id message
	private int idMessage;
	//title
	private string title;
	//description
	private string description;
	//readed
	private bool readed;
	//type message
	private int typeMessage;
	//sender message
	private string senderUserName;
	//message battle asociate
	private ObjectBattle battle;

	//get battle
	public ObjectBattle Battle{
		// Null when the message has no battle attached.
		get { return battle; }
		set { battle = value; }
	}

	//get sender message
	public string SenderUserName{
		get { return senderUserName; }
		set { senderUserName = value; }
	}

	//get type message
	public int TypeMessage{
		get { return typeMessage; }
		set { typeMessage = value; }
	}

	//get readed
	public bool Readed{
		get { return readed; }
		set { readed = value; }
	}

	//get idMessage
	public int IdMessage
	{
		get { return idMessage; }
		set { idMessage = value; }
	}
	//get title
	public string Title
	{
		get { return title; }
		set { title = value; }
	}
	//get description
	public string Description
	{
		get { return description; }
		set { description = value; }
	}
}
