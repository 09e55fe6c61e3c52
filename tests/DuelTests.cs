// The card duel (Heartstone) on the inventory's cards: dealing, a click to attack, the bot's answer, lives, mana and refills.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test deals a duel through Duel.Build, clicks hand cards with Inventory.Click, and waits for
/// the round to resolve by running Host time.
/// </summary>
public class DuelTests : World
{
    /// <summary>The duel dealt: the player's cards are always Gem 0 (nothing in ibool), the bot's Gem 1 to 30 (atk 11 to 40 unless given).</summary>
    static Duel Dealt(float playerAtk, float? botAtk = null)
    {
        // The menu is opened and ilvl set before Build, so the duel is dealt from that state.
        OpenMenu();
        GameManager.me.ilvl = 16;
        var d = Duel.Build(31);
        var loots = d.s.inv.all_gem.Select(g => g.GetComponent<Loot>()).ToList();
        // A null botAtk keeps each loot's own attack; a value overrides the attack of every card.
        loots.ForEach(l => l.atk = botAtk ?? l.atk);
        // Card 0 is set after the loop, so the player's attack wins over botAtk even when both are
        // given.
        loots[0].atk = playerAtk;
        // 1.5 seconds lets both sides be dealt their three cards before the test reads them.
        Host.Run(1.5f);
        return d;
    }

    [Fact]
    public void ARoundWonByThePlayerCostsTheBotALifeAndRefillsItsSide()
    {
        var d = Dealt(100);
        Assert.True(d.hs.can_play);
        Assert.Equal((3, 3), (d.s.Cards(d.s.hand).Count, d.s.Cards(d.bot).Count));
        var card = d.s.Cards(d.s.hand)[0];
        // A click sends the card to atkPlayer, and the bot answers with exactly one card in
        // atkBot. Mana1 reads 1 right after the click.
        Inventory.Click(card);
        var answer = d.s.Cards(d.atkBot).Single();
        Assert.Equal(card.transform.parent, d.atkPlayer.transform);
        Assert.Equal(1, d.hs.Mana1);
        Host.Run(2.5f);

        // The player won the round, so only the bot's life drops, from 3 to 2.
        Assert.Equal((3, 2), (d.hs.vie1, d.hs.vie2));
        Assert.Equal((2, 5), (d.hs.Mana1, d.hs.Mana2));
        // The score adds 1, the player's attack of 100, 30, and the answering card's atk and mtk.
        // For example, with atk 15 and mtk 4 the score is 150.
        Assert.Equal(1 + 100 + answer.loot.atk + 30 + answer.loot.mtk, d.level.score);
        // Unity's overloaded == reports a destroyed object as null, so this checks that the bot's
        // answering card was destroyed.
        Assert.True(answer == null);
        Assert.Equal(d.s.hand.transform, card.transform.parent);
        // The winning card goes back to the hand, with its attack reduced by 10 plus the answering
        // card's id; an id of 5 leaves 85.
        Assert.Equal(100 - (10 + answer.loot.id), card.loot.atk);
        Assert.Equal((3, 3), (d.s.Cards(d.s.hand).Count, d.s.Cards(d.bot).Count));
        Assert.True(d.hs.can_play);
        Assert.Equal("2", d.hs.txt_life_bot.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ThePlayerIsDealtOnlyEnabledCardsAndTheBotTheTopCardAboveTheList()
    {
        OpenMenu();
        GameManager.me.ilvl = 100;
        var d = Duel.Build(31);
        // With ilvl 100 and only index 20 enabled in ibool, the dealing has a single card the
        // player may receive.
        d.s.inv.ibool = Enumerable.Range(0, 31).Select(i => i == 20).ToList();
        Host.Run(1.5f);
        Assert.Equal(new[] { 20, 20, 20 }, d.s.Cards(d.s.hand).Select(c => c.loot.id));
        Assert.Equal(new[] { 30, 30, 30 }, d.s.Cards(d.bot).Select(c => c.loot.id));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ALostRoundCostsThePlayerALifeAndATieCostsNone()
    {
        // Two cases. With atk 0 against the bot's own attack, the player loses a life and bot mana
        // ends at 3. A 5 to 5 tie costs no life and bot mana ends at 5. Mana1 ends at 4 in both
        // cases.
        foreach (var (player, bot, lives, botMana) in new[] { (0f, (float?)null, 2, 3), (5f, 5f, 3, 5) })
        {
            var d = Dealt(player, bot);
            Inventory.Click(d.s.Cards(d.s.hand)[0]);
            Host.Run(2.5f);
            Assert.Equal((lives, 3), (d.hs.vie1, d.hs.vie2));
            Assert.Equal((4, botMana), (d.hs.Mana1, d.hs.Mana2));
            Assert.Equal((3, 3), (d.s.Cards(d.s.hand).Count, d.s.Cards(d.bot).Count));
            Assert.Empty(Host.Errors);
            // Restart resets the world so the second case is dealt from scratch.
            Restart();
        }
    }

    [Fact]
    public void ClicksWaitForPlayAndManaAndTheBotsLastLifeEndsTheDuel()
    {
        var d = Dealt(100);
        // A click while can_play is false, and one with zero Mana1, both leave atkPlayer empty.
        d.hs.can_play = false;
        Inventory.Click(d.s.Cards(d.s.hand)[0]);
        d.hs.can_play = true;
        d.hs.Mana1 = 0;
        Inventory.Click(d.s.Cards(d.s.hand)[0]);
        Assert.Empty(d.s.Cards(d.atkPlayer));

        d.hs.Mana1 = 1;
        // With the bot on its last life, a won round finishes the level as a win.
        d.hs.vie2 = 1;
        Inventory.Click(d.s.Cards(d.s.hand)[0]);
        Host.Run(2.5f);
        Assert.True(d.level.isfinish && d.level.youwin);
        Assert.Empty(Host.Errors);
    }
}
