using UnityEngine;
using Xunit;

public class GrowthTests : Game
{
    [Fact]
    public void Get_exp_doubles_the_gold_and_sets_exp_to_it()
    {
        PlayerPrefs.SetInt("gold", 150);
        PlayerPrefs.SetInt("exp", 20);
        Load("exp");

        Script<_get_button>().Get_exp();

        Assert.Equal(300, PlayerPrefs.GetInt("gold"));
        Assert.Equal(300, PlayerPrefs.GetInt("exp"));
    }
}
