/*
 * Checks the shop. A price button opens a confirm view showing the cost; Ok pays and grants the
 * item, or plays SE_no when gold is short, and No closes the view. Items are counts in the save,
 * except the EXP offer, which adds 700 EXP for 1000 gold.
 */
using UnityEngine;
using Xunit;

public class ShopTests : Game
{
    [Fact]
    public void A_purchase_takes_the_price_and_grants_the_item()
    {
        PlayerPrefs.SetInt("gold", 300);
        Load("shop");
        shop_data shop = Script<shop_data>();
        Assert.Equal("300Gold", Text("gold_text"));

        shop.H_button();
        Assert.True(Shown("safe_view"));
        Assert.Equal("200Gold消費", Text("loss_g_text"));
        // Ok closes the view and takes 300 - 200 = 100 gold.
        shop.Ok_button();

        Assert.False(Shown("safe_view"));
        Assert.Equal("100Gold", Text("gold_text"));
        Assert.Equal(1, PlayerPrefs.GetInt("h_item"));
        // Item_view toggles the list and its button label, and each item text shows three counts,
        // the first being h_item.
        shop.Item_view();
        Assert.Equal("とじる", Text("item_button_text"));
        Assert.Equal("1個\n0個\n0個", Text("h_text"));
        Assert.Equal("0個\n0個\n0個", Text("m_text"));
        shop.Item_view();
        Assert.Equal("もちもの", Text("item_button_text"));
        Assert.False(Shown("got_view"));
    }

    [Theory]
    [InlineData("Exp_button", 1000, "exp", 700)]
    [InlineData("M_button", 200, "m_item", 1)]
    [InlineData("Hs_button", 500, "hs_item", 1)]
    [InlineData("Ms_button", 500, "ms_item", 1)]
    [InlineData("Hh_button", 1200, "hh_item", 1)]
    [InlineData("Mh_button", 1200, "mh_item", 1)]
    public void Each_price_button_sells_its_item(string button, int price, string key, int granted)
    {
        PlayerPrefs.SetInt("gold", 1300);
        Load("shop");
        shop_data shop = Script<shop_data>();

        typeof(shop_data).GetMethod(button).Invoke(shop, null);
        Assert.Equal(price + "Gold消費", Text("loss_g_text"));
        shop.Ok_button();

        Assert.Equal(1300 - price, PlayerPrefs.GetInt("gold"));
        Assert.Equal(granted, PlayerPrefs.GetInt(key));
    }

    [Fact]
    public void Too_little_gold_plays_no_and_changes_nothing()
    {
        PlayerPrefs.SetInt("gold", 1199);
        Load("shop");
        shop_data shop = Script<shop_data>();
        shop.Hh_button();

        // 1199 is one short of 1200, so nothing is paid and the view stays open until No.
        Assert.Contains("sound: SE_no", Sounds(shop.Ok_button));

        Assert.Equal(1199, PlayerPrefs.GetInt("gold"));
        Assert.Equal(0, PlayerPrefs.GetInt("hh_item"));
        Assert.True(Shown("safe_view"));
        shop.No_button();
        Assert.False(Shown("safe_view"));
    }
}
