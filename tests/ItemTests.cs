using Xunit;

/// <summary>
/// The item rules the inventory rests on.
/// </summary>
public class ItemTests
{
    [Fact]
    public void QuantityIsFullByDefaultAndClampedToTheStack()
    {
        Assert.Equal(99, new Item("painkillers").qty);
        Assert.Equal(99, new Item("painkillers", 150).qty);
        Assert.Equal(1, new Item("handgun ammo", 0).qty);
        Assert.Equal("empty", new Item("no such item").name);
        Assert.Equal(-1, new Item("no such item").qty);
    }
}
