/*
 * Declares callbacks for invitations and turn-based matches, each with an auto-accept or
 * auto-launch flag, plus a byte-array transform chosen by an encrypt flag.
 */
namespace GooglePlayGames.BasicApi
{
	public delegate void InvitationReceivedDelegate(GooglePlayGames.BasicApi.Multiplayer.Invitation invitation, bool shouldAutoAccept);

	public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
}


namespace GooglePlayGames.BasicApi.Multiplayer
{
	public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
