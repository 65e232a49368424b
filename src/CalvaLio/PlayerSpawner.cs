/*
 * Spawns and replaces the local player's wolf in a Photon room. Start stores scene references and
 * the child transforms of spawnPositionsParent, then spawns right away if already in a room;
 * otherwise OnJoinedRoom does it. SpawnWolf creates the wolf through WolfSpawner and passes the
 * new object to the navigator, movement UI, likes, Photon properties and OversightModel, then
 * raises PlayerSpawned. ChangeWolf swaps the current wolf for another at the same position and
 * rotation, or at a random spawn point when there is no wolf yet. If connecting to Photon fails,
 * it switches to offline mode.
 */
using UnityEngine;

namespace CalvaLio
{
    public class PlayerSpawner : Photon.PunBehaviour
    {
        /// <summary>
        /// Set in Awake, so the most recently awoken instance replaces any earlier one.
        /// </summary>
        public static PlayerSpawner Instance;

        public Transform spawnPositionsParent;
        private Transform[] spawnPositions;

        private OversightModel oversightModel;
        private MainViewNavigator navigator;
        private LikesController likesController;
        private HorsePhotonProperties photonProperties;
        private HorseAnimatorUIParent horseMovementUI;
        private WolfSpawner wolfSpawner;

        /// <summary>
        /// These are the origin and no rotation, used when there are no spawn points.
        /// </summary>
        private Vector3 defaultSpawnPosition = Vector3.zero;
        private Quaternion defaultSpawnRotation = Quaternion.identity;

        public GameObject PlayerHorse { get; private set; }
        public CharEntityID CurrentCharID { get; private set; }

        public delegate void OnPlayerSpawned(Transform playerHorse);
        public event OnPlayerSpawned PlayerSpawned;

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            // Initialise references
            oversightModel = FindObjectOfType<OversightModel>();
            navigator = FindObjectOfType<MainViewNavigator>();
            likesController = FindObjectOfType<LikesController>();
            photonProperties = FindObjectOfType<HorsePhotonProperties>();
            horseMovementUI = FindObjectOfType<HorseAnimatorUIParent>();
            wolfSpawner = FindObjectOfType<WolfSpawner>();

            // Initialise the array of spawn positions
            if (spawnPositionsParent == null)
            {
                // With no parent, the array is empty, so GetRandomSpawnPoint returns null and
                // callers fall back to the default pose.
                spawnPositions = new Transform[0];
            }
            else
            {
                spawnPositions = new Transform[spawnPositionsParent.childCount];
                for (int i = 0; i < spawnPositions.Length; i++)
                {
                    spawnPositions[i] = spawnPositionsParent.GetChild(i);
                }
            }

            // Spawn the player's wolf if the game has started
            if (PhotonNetwork.inRoom)
            {
                SpawnPlayersWolf();
            }
        }

        public override void OnJoinedRoom()
        {
            SpawnPlayersWolf();
        }

        public override void OnFailedToConnectToPhoton(DisconnectCause cause)
        {
            // Switches PUN to offline mode so play can go on without a server connection.
            PhotonNetwork.offlineMode = true;
        }

        public void ChangeWolf(CharEntityID id)
        {
            GameObject currentHorse = PlayerHorse;
            Vector3 position = defaultSpawnPosition;
            Quaternion rotation = defaultSpawnRotation;

            if (currentHorse != null)
            {
                // The new wolf takes the old one's position and rotation, so a swap doesn't move
                // the player.
                position = currentHorse.transform.position;
                rotation = currentHorse.transform.rotation;

                // Destroy current wolf object
                PhotonNetwork.Destroy(currentHorse);
            }
            else
            {
                // With no current wolf, a random spawn point is used, or the default pose if there
                // is none.
                Transform randomSpawn = GetRandomSpawnPoint();
                if (randomSpawn)
                {
                    position = randomSpawn.position;
                    rotation = randomSpawn.rotation;
                }
            }

            SpawnWolf(id, position, rotation);
        }

        private void SpawnPlayersWolf()
        {
            CharEntityID id = oversightModel.SelectedWolf.ID;
            // The wolf spawns only if the selected ID exists. Otherwise nothing happens and
            // PlayerHorse stays as it was.
            if (CharacterManager.Instance.HasCharacterWithID(id))
            {
                Transform spawnPoint = GetRandomSpawnPoint();
                if (spawnPoint)
                {
                    SpawnWolf(id, spawnPoint.position, spawnPoint.rotation);
                }
                else
                {
                    SpawnWolf(id, defaultSpawnPosition, defaultSpawnRotation);
                }
            }
        }

        private void SpawnWolf(CharEntityID id, Vector3 position, Quaternion rotation)
        {
            CurrentCharID = id;
            CharacterEntity characterEntity = CharacterManager.Instance.GetCharacter(id);
            // Every dependent system is updated with the new wolf before PlayerSpawned is raised,
            // so handlers see it fully set up.
            PlayerHorse = wolfSpawner.SpawnPlayerWolf(characterEntity, position, rotation).gameObject;
            navigator.PlayerHorse = PlayerHorse.GetComponent<AnimalMovement>();
            navigator.LookAtImmediately(PlayerHorse.transform);
            navigator.FollowHorse();
            horseMovementUI.SetHorse(PlayerHorse, characterEntity);
            likesController.WolfChanged(characterEntity);
            photonProperties.SetCurrentHorse(id);
            oversightModel.SetCurrentWolfTransform(PlayerHorse.transform);
            // The null check avoids calling the event when no handler is subscribed.
            if (PlayerSpawned != null)
            {
                PlayerSpawned(PlayerHorse.transform);
            }
        }

        /// <summary>
        /// Returns a random spawn point from the spawnPositions array.
        /// If there aren't any spawn points in the spawnPositions array,
        /// it returns null.
        /// </summary>
        private Transform GetRandomSpawnPoint()
        {
            Transform spawn = null;

            // Tutorial mode is read from a plain PlayerPrefs string, separate from the
            // ObscuredPrefs used elsewhere.
            bool inTutorial = PlayerPrefs.HasKey("Mode") && PlayerPrefs.GetString("Mode").Equals("Tutorial");
            if (spawnPositions.Length > 0)
            {
                int numSpawnPoints = spawnPositions.Length;
                if (inTutorial)
                {
                    // In the tutorial, only the first two children, indices 0 and 1, are picked
                    // from.
                    numSpawnPoints = 2;
                }
                // The int Range excludes its upper bound. Example: 5 points give an index from 0
                // to 4.
                int spawnIndex = UnityEngine.Random.Range(0, numSpawnPoints);
                spawn = spawnPositions[spawnIndex];
            }

            return spawn;
        }

    }
}
