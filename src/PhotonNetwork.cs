/// <summary>
/// Defines the OnPhotonSerializeView method to make it easy to implement correctly for observable scripts.
/// </summary>
public interface IPunObservable
{
	/// <summary>
	/// Called by PUN several times per second, so that your script can write and read synchronization data for the PhotonView.
	/// </summary>
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}

/// <summary>
/// The kinds of operations used to get into a room.
/// </summary>
internal enum JoinType
{
	/// <summary>
	/// Values follow declaration order with CreateGame as 0, so inserting or reordering members
	/// renumbers the later ones.
	/// </summary>
	CreateGame,
	JoinGame,
	JoinRandomGame,
	JoinOrCreateOnDemand
}

/// <summary>
/// Expected result value of *one* Photon server instance.
/// </summary>
/// <remarks>
/// Used internally, when connecting to specific roles on Game, Master and NameServer.
/// </remarks>
public enum ServerConnection
{
	/// <summary>
	/// Values follow declaration order: MasterServer 0, GameServer 1, NameServer 2.
	/// </summary>
	MasterServer,
	GameServer,
	NameServer,
}

/// <summary>
/// Optional choice for matchmaking logic. Affects how joinToGame chooses or creates a room.
/// </summary>
public enum MatchmakingMode : byte
{
	/// <summary>
	/// Fills up rooms (oldest first) to get players together as fast as possible. Default.
	/// </summary>
	FillRoom = 0,

	/// <summary>
	/// Distributes players across available rooms sequentially but takes filter into account.
	/// </summary>
	SerialMatching = 1,

	/// <summary>
	/// Joins a (fully) random room. Expected MaxPlayers to be set.
	/// </summary>
	RandomMatching = 2
}

/// <summary>
/// Connection state of the PhotonNetwork client.
/// </summary>
public enum ConnectionState
{
	/// <summary>No connection is setup, ready to connect</summary>
	Disconnected,
	/// <summary>Connecting to master (includes connect, authenticate and joining the lobby)</summary>
	Connecting,
	/// <summary>Connected to master server (enables lobby list and such)</summary>
	Connected,
	/// <summary>Transition away from connected (to cleanup)</summary>
	Disconnecting,
	/// <summary>Currently not in use</summary>
	InitializingApplication,
}

/// <summary>
/// Available regions on the Photon cloud.
/// </summary>
public enum CloudRegionCode
{
	/// <summary>Region code for Europe.</summary>
	eu = 0,
	/// <summary>Region code for the United States.</summary>
	us = 1,
	/// <summary>Region code for Asia.</summary>
	asia = 2,
	/// <summary>Region code for Japan.</summary>
	jp = 3,
	/// <summary>Region code for Australia.</summary>
	au = 5,
	/// <summary>Not a region code! Used internally.</summary>
	none = 4
}

/// <summary>Options to define how Unity's MonoBehaviour components will receive the networked updates.</summary>
public enum ViewSynchronization { Off, ReliableDeltaCompressed, Unreliable, UnreliableOnChange }

/// <summary>Options to define how the observed variables are getting serialized.</summary>
public enum OnSerializeTransform { OnlyPosition, OnlyRotation, OnlyScale, PositionAndRotation, All }

/// <summary>Options to define how the observed Rigidbody variables are getting serialized.</summary>
public enum OnSerializeRigidBody { OnlyVelocity, OnlyAngularVelocity, All }

/// <summary>Options to define how ownership of networked GameObjects can change.</summary>
public enum OwnershipOption { Fixed, Takeover, Request }

/// <summary>Available types of authentication supported through PUN.</summary>
public enum CustomAuthenticationType : byte
{
	/// <summary>Use a custom authentification service.</summary>
	Custom = 0,
	/// <summary>Authenticates users by their Steam Account. Set auth values accordingly!</summary>
	Steam = 1,
	/// <summary>Authenticates users by their Facebook Account. Set auth values accordingly!</summary>
	Facebook = 2,
	/// <summary>Disables custom authentification.</summary>
	None = byte.MaxValue,
}

/// <summary>Types of lobbies a room can be listed in.</summary>
public enum LobbyType : byte { Default = 0, SqlLobby = 2 }
