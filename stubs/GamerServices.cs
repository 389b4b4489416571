// Stand-in for the Xbox's GamerServices (sign-in, Guide, marketplace), which MonoGame does not have.
// Nobody is signed in until Guide.ShowSignIn signs in a local profile (not a guest, not signed in to Live).
// The billing side answers unpaid: the game stays in trial mode; only a test's own call may turn that off.
namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public class Gamer
    {
        public static readonly SignedInGamerCollection SignedInGamers = new SignedInGamerCollection();
    }

    public class SignedInGamer : Gamer
    {
        public bool IsGuest { get { return false; } }
        public bool IsSignedInToLive { get { return false; } }
    }

    public class SignedInGamerCollection
    {
        internal readonly SignedInGamer[] gamers = new SignedInGamer[4];

        public SignedInGamer this[PlayerIndex index] { get { return gamers[(int)index]; } }
    }

    public static class Guide
    {
        public static bool IsVisible { get { return false; } }

        public static bool IsTrialMode { get; internal set; } = true;

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            for (int i = 0; i < paneCount; i++)
                if (Gamer.SignedInGamers.gamers[i] == null)
                    Gamer.SignedInGamers.gamers[i] = new SignedInGamer();
        }

        public static void ShowMarketplace(PlayerIndex player) { }
    }
}
