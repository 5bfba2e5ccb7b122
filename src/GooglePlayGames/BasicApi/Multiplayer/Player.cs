namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Player : PlayGamesUserProfile
    {
        /// <summary>
        /// Internal constructor, so only this assembly creates Player. All data goes to
        /// PlayGamesUserProfile.
        /// </summary>
        internal Player(string displayName, string playerId, string avatarUrl) : base(displayName, playerId, avatarUrl) { }
    }
}
