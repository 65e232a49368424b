/*
 * Contracts and inspector structs for battles, breeding, animations, prize lotteries, processes
 * and views. IProcess and ICharacterAnimation each pair a settable Action with Play, so a caller
 * can assign Finished or AnimationPlayed before starting; when it fires is up to each implementer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
    public interface IBattleEntityData
    {
        AbilitySet AbilitySet { get; set; }

        Attributes Attributes { get; set; }

        BattleEntityController SpawnBattleEntity(Vector3 position, Quaternion rotation);
    }

    public interface IBreeder
    {
        void Breed();
    }

    public interface ICharModelDataKey
    {
        int CharID();

        int Level();

        Personality Personality();
    }

    public interface ICharacterAnimation
    {
        Action AnimationPlayed { get; set; }

        void Play(Animator animator);

        void Stop(Animator animator);
    }

    public interface IPrizeLottery
    {
        List<Prize> Prizes { get; }

        List<Prize> RunLottery();

        int NumWinnablePrizes { get; }
    }

    public interface IProcess
    {
        Action Finished { get; set; }

        void Play();

        void ForceFinish();
    }

    public interface IViewObject
    {
        void OnViewShown(UIView view);

        void OnViewHidden(UIView view);
    }

    public interface MainViewInteractable
    {
        void OnInteraction();
    }

    /// <summary>
    /// Marked Serializable so Unity can store these as fields, pairing a tab button with its
    /// content and a category with its grid.
    /// </summary>
    [Serializable]
    public struct TabInfo
    {
        public UIButton tabButton;
        public Transform tabContent;
    }

    [Serializable]
    public struct WolfCategoryGrid
    {
        public WolfCategory category;
        public UIGrid wolfCategoryGrid;
    }
}
