namespace CalvaLio
{
    using System.Collections.Generic;

    /// <summary>
    /// A kind of chest and what may be in it: opening it draws NumWinnablePrizes different prizes.
    /// </summary>
    public class ChestData : IPrizeLottery
    {
        public readonly ChestType chestType;

        public ChestData(ChestType chestType, int numWinnablePrizes, params Prize[] prizes)
        {
            this.chestType = chestType;
            NumWinnablePrizes = numWinnablePrizes;
            Prizes = new List<Prize>(prizes);
        }

        public List<Prize> Prizes { get; private set; }

        public int NumWinnablePrizes { get; private set; }

        public List<Prize> RunLottery()
        {
            List<Prize> drawn = new List<Prize>(Prizes);
            RandomUtility.Shuffle(drawn);
            return drawn.GetRange(0, NumWinnablePrizes);
        }
    }
}
