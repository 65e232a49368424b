/*
 * A fixed list of promoted games, which GamePromoDisplay panels can be filled from.
 */
namespace CalvaLio
{
    public static class MoreGamesData
    {
        public static readonly GamePromoInfo[] Games =
        {
            new GamePromoInfo("MoreGames_Title1", "promo1", "https://example.com/games/1", "MoreGames_Desc1"),
            new GamePromoInfo("MoreGames_Title2", "promo2", "https://example.com/games/2", "MoreGames_Desc2")
        };
    }
}
