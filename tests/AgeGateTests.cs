using System;
using UnityEngine;
using Xunit;

public class AgeGateTests : SceneTest
{
    public AgeGateTests() : base("titleScreen") { }

    [Fact]
    public void FirstLaunchOnTheTitleScreenOpensTheGate()
    {
        var gate = TitleScene.Build();

        Assert.True(gate.ageGatePopUp.activeSelf);
        Assert.True(gate.semitransform.activeSelf);
        Assert.Equal(DateTime.Now.Year.ToString(), gate.showYear.Text);
        Assert.Equal(DateTime.Now.Month.ToString("00"), gate.showMonth.Text);
        Host.Run(0.4f);
        Assert.Equal(Vector3.one, gate.ageGatePopUp.transform.localScale);
    }
}
