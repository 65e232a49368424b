/// <summary>
/// Enumerations naming the game's categories, from subscriptions and comparison operators to
/// abilities, creatures, chests, currencies, quests and views. Several sets repeat the same names
/// in the same order from a different starting value, so a fixed offset maps one onto another only
/// where the orders line up. Members worth zero, such as NULL, Null or Home, are what a
/// default-initialised field of that type holds.
/// </summary>
public enum VIPSubType
{
    NULL,
    WEEK,
    MONTH,
    YEAR
}

/// <summary>
/// Comparison selectors: the first two test equality, the other four order two operands, strictly
/// or inclusively.
/// </summary>
public enum Operation
{
    IsEqual,
    IsNot,
    IsGreaterThen,
    IsSmallerThen,
    IsGreaterOrEqualTo,
    IsSmallerOrEqualTo
}

namespace CalvaLio
{
    /// <summary>
    /// Every name here also appears in ParticleEffects, but not at a fixed offset: ClawAttack is 0
    /// here and 7 there, FrostBreath 1 and 12, Heal 14 and 26.
    /// </summary>
    public enum Abilities
    {
        ClawAttack,
        FrostBreath,
        FireBreath,
        FireRay,
        ThunderRay,
        RockAttack,
        IceCrystalBlast,
        BlueFire,
        EarthBlast,
        ThunderBlast,
        VolcanoBlast,
        ArrowAttack,
        FlamingRain,
        LeaderHowl,
        Heal,
        Shield,
        Poison
    }

    /// <summary>
    /// Null takes 0, so Bull is 1; the order differs from BattleEntityType, where Doomshroud is 2
    /// while DoomshroudWolf here is 9.
    /// </summary>
    public enum AnimalType
    {
        Null,
        Bull,
        GrisslyBear,
        Rhino,
        Jaguar,
        PolarBear,
        Crocodile,
        Elephant,
        Tiger,
        DoomshroudWolf,
        ArcticWolf
    }

    /// <summary>
    /// Same order as EnvironmentArea after its leading Home, so each member is one less than its
    /// namesake there, e.g. Rhino 3 against 4.
    /// </summary>
    public enum BattleEntityType
    {
        Bull,
        GrisslyBear,
        Doomshroud,
        Rhino,
        Jaguar,
        PolarBear,
        Crocodile,
        Elephant,
        ArcticWolf,
        Tiger
    }

    public enum BattleTeam
    {
        PLAYER,
        ENEMY
    }

    public enum BodyPartNames
    {
        Body,
        Eyes,
        Antlers,
        Horns,
        Mane,
        Armour,
        Scars,
        Talisman,
        Wings,
        Fangs1,
        Fangs2,
        Fangs3
    }

    public enum CharacterType
    {
        WOLF,
        PREY,
        ANIMAL
    }

    public enum ChestParticleName
    {
        Ground,
        Glow,
        RewardGlow
    }

    public enum ChestPrefab
    {
        Chest1,
        Chest_Deadman,
        Chest_Premium_1,
        Chest_Premium_2,
        Chest_Premium_4,
        Chest_Skull,
        Chest_Steampunk
    }

    /// <summary>
    /// The first five names follow Rarity's order at 0 to 4; DAILY_SPECIAL is 8, then explicit
    /// values jump to 11, leaving 9 and 10 unassigned.
    /// </summary>
    public enum ChestType
    {
        COMMON,
        ENDANGERED,
        MIGHTY,
        RARE,
        HERO,
        FacebookShareChest,
        DAILY_NORMAL,
        DAILY_UNCOMMON,
        DAILY_SPECIAL,
        BATTLE_NORMAL = 11,
        BATTLE_UNCOMMON = 12,
        BATTLE_SPECIAL = 13,
        TUTORIAL = 14,
        RATE_US_CHEST = 15
    }

    public enum CollectableType
    {
        HORSESHOE,
        GEM,
        MEAT,
        QUEST_ITEM
    }

    /// <summary>
    /// Same order as the first five ResourceType members, so values 0 to 4 line up; ResourceType
    /// adds LOYALTY_POINTS at 5.
    /// </summary>
    public enum CurrencyName
    {
        Gold,
        Gems,
        Meat,
        BreedOrbs,
        EvolveOrbs
    }

    /// <summary>
    /// MEAT is 0 and GEM 1 here, but GEM 1 and MEAT 2 in CollectableType, so shared names do not
    /// share values.
    /// </summary>
    public enum DayRewardType
    {
        MEAT,
        GEM,
        HORSE
    }

    public enum EnemyWolfType
    {
        Doomshroud,
        ArcticWolf
    }

    public enum EnvironmentArea
    {
        Home,
        Bulls,
        GrisBear,
        Doomshroud,
        Rhino,
        Jaguar,
        PolarBear,
        Crocodile,
        Elephant,
        ArcticWolf,
        Tiger
    }

    public enum InteractType
    {
        Heal,
        Mate,
        Adopt
    }

    public enum LevelUpRewardType
    {
        AbilityIncrease,
        Adult,
        Cosmetic
    }

    public enum MenuTabs
    {
        WOLF,
        CHEST,
        VIP
    }

    public enum MovementSpeed
    {
        Walk,
        Run
    }

    public enum ParticleEffects
    {
        FeedParticles,
        WolfLevelUp,
        FoodAppear,
        ShopFlyingParticleEffect,
        BreedParticles,
        PlayerTurnCircle,
        AITurnCircle,
        ClawAttack,
        SmokeHit,
        DeathEffect,
        EnemyDeath,
        PlayerDeath,
        FrostBreath,
        FireBreath,
        FireRay,
        ThunderRay,
        RockAttack,
        IceCrystalBlast,
        BlueFire,
        EarthBlast,
        ThunderBlast,
        VolcanoBlast,
        ArrowAttack,
        FlamingRain,
        LeaderHowl,
        LeaderHowlBonus,
        Heal,
        Shield,
        Poison
    }

    public enum Personality
    {
        Alpha,
        Beta,
        Hunter,
        Omega
    }

    public enum PreyType
    {
        Null,
        Rabbit,
        Sheep,
        Gazelle,
        Giraffe
    }

    public enum PrizeCategory
    {
        RESOURCE,
        WOLF,
        ABILITY
    }

    public enum QuestType
    {
        BATTLE,
        BREED,
        HUNT,
        WOLF_LEVEL
    }

    /// <summary>
    /// Common to Hero are 0 to 4; WolfCategory puts POPULAR first, so its same-named members are
    /// one higher, e.g. Hero 4 against HERO 5.
    /// </summary>
    public enum Rarity
    {
        Common,
        Endangered,
        Mighty,
        Rare,
        Hero
    }

    public enum ResourceType
    {
        GOLD,
        GEMS,
        MEAT,
        BREEDING_ORB,
        EVOLVE_ORB,
        LOYALTY_POINTS
    }

    public enum RoomType
    {
        MAIN,
        START,
        INVALID
    }

    public enum StoryQuestType
    {
        FIND,
        INTERACT,
        FOLLOW
    }

    public enum TimeUnit
    {
        minutes,
        hours,
        days
    }

    public enum ViewNames
    {
        Main,
        Habitat,
        Follow,
        Breed,
        Shop,
        MainToggle,
        FollowToggle,
        ShopEntry,
        ChestContentView,
        EvolutionView,
        NewSkillView,
        ChaseView,
        CharacterTransformationView
    }

    public enum WolfCategory
    {
        POPULAR,
        COMMON,
        ENDANGERED,
        MIGHTY,
        RARE,
        HERO
    }

    public enum WolfPrefab
    {
        WolfCub,
        WolfAdult
    }
}
