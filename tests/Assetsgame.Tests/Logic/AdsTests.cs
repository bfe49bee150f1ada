/*
 * Exercises the ads rule engine: a compare rule reads a registered variable and passes while the
 * comparison holds. After use or view with a restart rule it stops passing at the same value until
 * the variable rises further, and bad rule types or unknown keys throw.
 */
using System;
using Assets.game.logic.ads;
using Assets.game.model.ads;
using OEPFramework;
using Xunit;
using static Assetsgame.Tests.Services;

namespace Assetsgame.Tests
{
    [Collection("Engine")]
    public class AdsTests
    {
        private readonly string m_dir = Start();

        [Fact]
        public void CompareRuleRestartsOnUseAndView()
        {
            var x = 0;
            var engine = new AdsEngine();
            engine.RegisterVariable("x", () => x);
            engine.RegisterActions("k", Rule("""{"name": "r", "type": "compare", "variable": "x", "comp": "greater_or_equal", "value": 2, "after_use": "restart"}"""));

            x = 2;
            Assert.True(engine.CheckActions("k"));
            engine.UseActions("k");
            // With x still 2 after use, the rule no longer passes.
            Assert.False(engine.CheckActions("k"));
            x = 4;
            Assert.True(engine.CheckActions("k"));
            engine.ViewActions("k");
            Assert.False(engine.CheckActions("k"));

            // An unknown rule type fails when it is registered, not when it is checked.
            Assert.Throws<ArgumentOutOfRangeException>(() => engine.RegisterActions("bad", Rule("""{"name": "r", "type": "nope"}""")));
            Assert.Throws<ArgumentOutOfRangeException>(() => engine.CheckActions("missing"));
        }

        static AdsItemDef Rule(string action)
        {
            // Wraps one action object in an actions array, the shape AdsItemDef parses.
            return new AdsItemDef(RawNode.Parse("{\"actions\": [" + action + "]}"));
        }
    }
}
