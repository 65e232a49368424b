/*
 * Fills a grid with promotion panels, one per entry in MoreGamesData.Games, when the tab starts.
 * Each GamePromoInfo holds the title and description terms, icon name and link, and its properties
 * cannot be changed outside the class. Each entry is handed to a GamePromoDisplay spawned from the
 * prefab. The grid is repositioned once, after every panel has been added.
 */
using UnityEngine;

namespace CalvaLio
{
    public class GamePromoInfo
    {
        public GamePromoInfo(string titleTerm, string icon, string link, string descTerm)
        {
            this.TitleTerm = titleTerm;
            this.IconName = icon;
            this.Link = link;
            this.DescTerm = descTerm;
        }

        public string TitleTerm { get; private set; }
        public string IconName { get; private set; }
        public string Link { get; private set; }
        public string DescTerm { get; private set; }
    }

    public class MoreGamesTab : MonoBehaviour
    {
        public UIGrid gamesGrid;
        public GameObject gamePromoPrefab;


        private void Start()
        {
            this.InitialiseGamesGrid();
        }


        private void InitialiseGamesGrid()
        {
            // Clearing the grid first means any existing children are replaced rather than added
            // to.
            NGUITools.DestroyChildren(this.gamesGrid.transform);

            for (int g = 0; g < MoreGamesData.Games.Length; g++)
            {
                this.SpawnGamePromoPanel(MoreGamesData.Games[g]);
            }

            // The layout runs here, after all the children exist.
            this.gamesGrid.Reposition();
        }

        private void SpawnGamePromoPanel(GamePromoInfo gameInfo)
        {
            var gamePanel = NGUITools.AddChild(this.gamesGrid.gameObject, this.gamePromoPrefab).GetComponent<GamePromoDisplay>();
            gamePanel.SetGameDetails(gameInfo);
        }
    }
}
