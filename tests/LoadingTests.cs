// Loading scene: the version check (L1) and the cheat reset (L2).
using Xunit;

namespace Tests
{
    public class LoadingTests
    {
        [Fact]
        public void SameVersionLoadsTheMenu()
        {
            using Play play = new Play();
            // A matching version goes straight from Loading to the Menu within the 1.2 s wait.
            Assert.Contains("scene 1 Menu", play.Run("wait 1.2\nshow"));
        }

        [Fact]
        public void OtherVersionShowsTheUpdateNoticeInTheSavedLanguage()
        {
            using Play play = new Play(s => s.webVersion = 2);
            // Saved language 1 yields the Portuguese notice texts asserted below.
            play.Seed("{\"Idioma\":1}");
            string output = play.Run("wait 1.2\nshow\nclick Info\nwait 0.5\nshow\nclick GooglePlay");
            Assert.Contains("scene 0 Loading", output);
            Assert.Contains("text DownloadInfo: Nova versão disponível", output);
            Assert.Contains("text Descricao: Atualize o jogo\npara continuar jogando online", output.Replace("\r", ""));
            Assert.Contains("OpenURL market://details?id=com.example.fighter", output);

            using Play down = new Play(s => s.redirectPackage = "Service unavailable");
            Assert.Contains("text DownloadInfo: New version available", down.Run("wait 1.2\nshow"));
        }

        [Fact]
        public void ReplyWithAPackageShowsTheRedirectAndOpensItsStorePage()
        {
            using Play play = new Play(s => s.redirectPackage = "com.example.newfighter");
            string output = play.Run("wait 1.2\nshow\nclick Back\nclick GooglePlay");
            Assert.Contains("text Titulo: The game has moved", output);
            // The redirect screen keeps the player there: Back is disabled.
            Assert.Contains("button Back is not interactable", output);
            Assert.Contains("OpenURL market://details?id=com.example.newfighter", output);
        }

        [Fact]
        public void RedeemedCheatCodesResetTheProgressOnce()
        {
            using Play play = new Play();
            // The seeded values must all be zeroed by the reset, including the unlock flags
            // checked in the saved file.
            play.Seed("{\"CHEAT1\":1,\"CHEAT2\":1,\"CHEAT3\":1,\"@$Q$@\":5000,\"PersonagemLiberado10\":1,\"Transformacao00\":1}");
            string output = play.Run("wait 1\nshow\nclick Back\nwait 1.5\nshow");
            Assert.Contains("Sobrou com tributos: 0", output);
            Assert.Contains("text Titulo: Cheat detected", output);
            Assert.Contains("money: Diamante Amarelo 0", output);
            Assert.Contains("\"PersonagemLiberado10\":0", play.PrefsText);
            Assert.Contains("\"Transformacao00\":0", play.PrefsText);

            // A second start on the same prefs must neither repeat the reset nor block the Menu.
            string again = play.Run("wait 1.2\nshow");
            Assert.DoesNotContain("Cheat detected", again);
            Assert.Contains("scene 1 Menu", again);
        }
    }
}
