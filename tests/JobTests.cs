using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
    [Fact]
    public void PlayCapsComeAndStickToTheMagnet()
    {
        using (var play = new Play())
        {
            CAFunction.Instance.EnterGame();
            play.Wait(20);
            Assert.True(play.Game.isStart);
            Assert.Contains(play.Game.capsList, cap => cap.GetComponent<CapsManager>().isCapCollision);
        }
    }
}
