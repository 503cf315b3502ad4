/*
 * Checks that a bottom-sensor hit alone leaves the score at 0, and that a top hit followed by a
 * bottom hit raises it to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class BasketSensorTests : World
    {
        [Fact]
        public void OnlyTheTopSensorThenTheLowerOneScores()
        {
            if (this.Isolated())
            {
                return;
            }

            Start.Game.Boot();
            foreach (string line in new[] { "tap Play", "tap Screen", "wait 1.2", "hit Ball Bottom", "wait 0.1" })
            {
                Start.Game.Run(line);
            }

            Assert.Equal("0", Engine.FindActive("Score").GetComponent<Text>().text);
            // Top before bottom is the order that counts as a basket.
            Start.Game.Run("hit Ball Top");
            Start.Game.Run("hit Ball Bottom");

            Assert.Equal("1", Engine.FindActive("Score").GetComponent<Text>().text);
        }
    }
}
