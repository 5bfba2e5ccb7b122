// The rules the jobs rest on that need no scene: money, damage and prices, fighter lookups, attribute
// caps, mode stepping.
using System.Collections.Generic;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class RulesTests
    {
        /// <summary>
        /// Each call points PlayerPrefs at a new temp file and resets the engine, so no test sees
        /// another's saved values.
        /// </summary>
        static Dinheiro Money(int start)
        {
            PlayerPrefs.FilePath = Path.GetTempFileName();
            Engine.Reset();
            Dinheiro d = new Dinheiro { dinheiroName = "Diamante Amarelo", saveName = "money", dinheiroText = new GameObject("t").AddComponent<Text>() };
            ObscuredPrefs.SetInt("money", start);
            d.GetDinheiro();
            return d;
        }

        [Fact]
        public void MoneyIsPaidAddedAndBackedUp()
        {
            Dinheiro d = Money(100);
            d.Pagar(30);
            d.Adicionar(5, true);
            // 100 − 30 + 5 = 75, in memory, in the saved value and on screen.
            Assert.Equal(75, (int)d.dinheiroValue);
            Assert.Equal(75, ObscuredPrefs.GetInt("money"));
            Assert.Equal("75", d.dinheiroText.text);
            Assert.True(d.MoneyHackCheck());
            // A backup that disagrees with the value must fail the check.
            d.moneyBackup = "7";
            Assert.False(d.MoneyHackCheck());
        }

        [Fact]
        public void NegativePaymentWipesPrefsAndQuits()
        {
            Dinheiro d = Money(100);
            // A negative payment wipes the prefs and quits, and it leaves the value at 100.
            d.Pagar(-5);
            Assert.False(PlayerPrefs.HasKey("money"));
            Assert.True(Engine.QuitCalled);
            Assert.Equal(100, (int)d.dinheiroValue);
        }

        [Fact]
        public void DamageAndUpgradePrices()
        {
            Assert.Equal(1f, Others.CalculeDamage(0, 30, 2, true), 3);
            Assert.Equal(3f, Others.CalculeDamage(0, 30, 2, false), 3);
            Assert.Equal(1.5f, Others.CalculeMeleeDamage(30, 2), 3);
            Others others = ScriptableObject.CreateInstance<Others>();
            Assert.Equal(10, others.GetUpgradePrice(0));
            Assert.Equal(50, others.GetUpgradePrice(4));
            Assert.Equal(15f, Others.GetUpgradeExtra(5, 3), 3);
            Assert.Equal(21, others.GetEspecialTeam(12));
            Assert.Equal(23, others.GetEspecialTeam(10));
        }

        [Fact]
        public void CharacterTreeLookups()
        {
            Character a = ScriptableObject.CreateInstance<Character>(), b = ScriptableObject.CreateInstance<Character>();
            b.godMode = true;
            a.modoIniciante = true;
            CharacterList list = ScriptableObject.CreateInstance<CharacterList>();
            list.characterTree.Add(new CharacterTree());
            list.characterTree[0].characterAlternatives.Add(new CharacterAlternatives { character = new List<Character> { a, b } });
            CharacterTree tree = list.characterTree[0];
            // With one alternative of two fighters, index 0 can upgrade to b, and index 1 is the
            // last.
            Assert.True(tree.CharacterUpgrade(0, 0));
            Assert.False(tree.CharacterUpgrade(0, 1));
            Assert.Same(b, tree.GetNextCharacter(0, 0));
            Assert.Same(b, tree.GetLastCharacter(0));
            Assert.True(list.IsCharacterGod(0, 0, 1));
            Assert.False(list.IsCharacterGod(0, 0, 0));
            Assert.True(list.IsCharacterIniciante(0, 0));
            // Index 5 lies past the two fighters. The name may come back null or empty; both count
            // as empty.
            Assert.Equal(string.Empty, list.GetStoreCharacterTotalInfo(0, 0, 5).characterName ?? string.Empty);
        }

        [Fact]
        public void AdditionalAttributesAreCappedAtTwo()
        {
            // Each value is capped at 2: 3, 2.5 and 9 become 2, and 1.5 is kept.
            AttributesAdicional extra = new AttributesAdicional(3, 1.5f, 2.5f, 9);
            extra.UpdateProperties();
            Assert.Equal(new[] { 2f, 1.5f, 2f, 2f }, new[] { extra.adicionalDamage, extra.adicionalDefense, extra.adicionalKi, extra.adicionalKiBlast });
        }

        [Fact]
        public void ModeSelectionStepsAndStopsAtTheEnds()
        {
            Engine.Reset();
            SelectMode modes = new SelectMode
            {
                selectButtonNext = new GameObject("n").AddComponent<Button>(),
                selectButtonPrevious = new GameObject("p").AddComponent<Button>()
            };
            foreach (string name in new[] { "Death Match", "Team Match", "Iniciante" }) modes.selectProperties.Add(new SelectProperties { selectName = name });
            // Stepping starts at "Death Match". Reaching the last entry disables Next, and
            // returning to the first disables Previous.
            Assert.Equal("Team Match", modes.ChangeButtons(true));
            Assert.Equal("Iniciante", modes.ChangeButtons(true));
            Assert.False(modes.selectButtonNext.interactable);
            Assert.Equal(1, modes.ChangeButtonsInt(false));
            Assert.Equal("Death Match", modes.ChangeButtons(false));
            Assert.False(modes.selectButtonPrevious.interactable);
        }
    }
}
