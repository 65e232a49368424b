/*
 * Checks building blocks outside a full battle: the orbiting particle, BattleTimer,
 * BattleMovement, the room name helpers and SerializableDictionary. Most tests build their objects
 * with Scenes.Create or new and move game time with Engine.Run. The timer test instead calls
 * Update by hand, 60 times while paused and 60 times after.
 */
using System.Collections.Generic;
using CalvaLio.Host;
using UnityEngine;
using Xunit;

namespace CalvaLio.Tests
{
    public class FoundationTests : EngineTest
    {
        [Fact]
        public void MainSceneParticleOrbitsItsSphere()
        {
            Engine.LoadScene("MainScene");
            Transform particle = GameObject.Find("Particle").transform;
            Vector3 sphere = GameObject.Find("Sphere").transform.position;
            Vector3 start = particle.position;

            Engine.Run(1f);

            Assert.NotEqual(start, particle.position);
            // The particle keeps a distance of 2 from the sphere and its height while orbiting in
            // the flat plane.
            Assert.Equal(2f, Vector3.Distance(sphere, particle.position), 3);
            Assert.Equal(start.y, particle.position.y, 3);
        }

        [Fact]
        public void ParticleOrbitsInTheVerticalPlaneAndBobsInTheFlatOne()
        {
            // Both particles start at (2, 0, 0) around a sphere at the origin.
            var sphere = new GameObject("Sphere").transform;
            var upright = Scenes.Create<Circle_Around_Particle>("Upright");
            upright.sphereObject = sphere;
            upright.vertical_plane = true;
            upright.transform.position = new Vector3(2f, 0f, 0f);
            var bobbing = Scenes.Create<Circle_Around_Particle>("Bobbing");
            bobbing.sphereObject = sphere;
            bobbing.up_down_motion = true;
            bobbing.transform.position = new Vector3(2f, 0f, 0f);

            Engine.Run(0.5f);

            // The vertical orbit stays at z 0 and rises in y; the bobbing one's height follows
            // cos(fixedTime * up_down_speed).
            Assert.Equal(0f, upright.transform.position.z, 3);
            Assert.True(upright.transform.position.y > 0.1f);
            Assert.Equal(Mathf.Cos(Time.fixedTime * bobbing.up_down_speed), bobbing.transform.position.y, 3);
        }

        [Fact]
        public void BattleTimerCountsDownFiresOnceAndHoldsWhilePaused()
        {
            var timer = new BattleTimer();
            int fired = 0;
            timer.TimerFinished += (s, e) => fired++;
            timer.StartCountdown(0.5f);

            timer.TogglePause(true);
            for (int i = 0; i < 60; i++)
            {
                timer.Update();
            }
            // Sixty updates while paused leave the countdown untouched at 0.5.
            Assert.Equal(0.5f, timer.CurrentTime);

            timer.TogglePause(false);
            for (int i = 0; i < 60; i++)
            {
                timer.Update();
            }
            // After unpausing the timer finishes and fires once, though Update keeps being called
            // after it ends.
            Assert.True(timer.Finished);
            Assert.Equal(1, fired);
        }

        [Fact]
        public void BattleMovementMovesAtItsSpeedThenArrivesAndTurns()
        {
            var mover = Scenes.Create<BattleMovement>("Mover");
            int arrived = 0;
            mover.ArrivedAtPosition += () => arrived++;

            mover.MoveToPosition(new Vector3(5f, 0f, 0f));
            Engine.Run(0.25f);
            Assert.True(mover.moving);
            // After 0.25 s, x between 2.4 and 2.8 means a speed of about 10 units per second
            // toward the target 5 away.
            Assert.InRange(mover.transform.position.x, 2.4f, 2.8f);

            Engine.Run(0.5f);
            Assert.False(mover.moving);
            Assert.Equal(new Vector3(5f, 0f, 0f), mover.transform.position);
            // By 0.75 s it has arrived exactly on the target and the arrival event has fired once.
            Assert.Equal(1, arrived);

            mover.FaceDirection(Vector3.right);
            // Ten seconds is ample for the turn to end within 1 degree of the requested direction.
            Engine.Run(10f);
            Assert.Equal(0f, Vector3.Angle(Vector3.right, mover.transform.forward), 1);

            // A timed move stops when told, and an arrival handler can chain the next one.
            mover.MoveToPosition(new Vector3(15f, 0f, 0f), 1f);
            // The timed move of 10 units in 1 s is stopped halfway; the mover then stays put and
            // no arrival fires.
            Engine.Run(0.5f);
            mover.StopMoving();
            Vector3 stopped = mover.transform.position;
            Engine.Run(1f);
            Assert.Equal(stopped, mover.transform.position);
            Assert.Equal(1, arrived);

            // Handlers run in the order they were added, so the counting handler has already
            // raised arrived to 2 when this one chains a 0.25 s move back to the origin, which
            // gives a third arrival.
            mover.ArrivedAtPosition += () =>
            {
                if (arrived == 2)
                {
                    mover.MoveToPosition(Vector3.zero, 0.25f);
                }
            };
            mover.MoveToPosition(new Vector3(5f, 0f, 0f), 0.25f);
            Engine.Run(1f);
            Assert.Equal(3, arrived);
            Assert.Equal(Vector3.zero, mover.transform.position);
        }

        [Fact]
        public void RoomNamesCarryTypeIdAndDisplayName()
        {
            string full = RoomNameUtility.CreateFullRoomName("Wolf Room", RoomType.MAIN);

            // A full name is the type, six digits and the display name, separated by spaces.
            Assert.Matches("^MAIN [0-9]{6} Wolf Room$", full);
            Assert.Equal("Wolf Room", RoomNameUtility.GetDisplayRoomName(full));
            Assert.Equal(RoomType.MAIN, RoomNameUtility.GetRoomType(full));
            // A random name made for RoomType.START is expected to parse as INVALID.
            Assert.Equal(RoomType.INVALID, RoomNameUtility.GetRoomType(RoomNameUtility.GetRandomRoomName(RoomType.START)));
        }

        [Fact]
        public void SerializableDictionaryRoundTripsAndKeepsEntriesOnMismatchedArrays()
        {
            var dict = new SerializableDictionary<string, int> { { "a", 1 }, { "b", 2 } };
            // OnBeforeSerialize stores the entries in the backing arrays, Clear empties the
            // dictionary, and OnAfterDeserialize rebuilds it from those arrays.
            dict.OnBeforeSerialize();
            dict.Clear();
            dict.OnAfterDeserialize();
            Assert.Equal(new Dictionary<string, int> { { "a", 1 }, { "b", 2 } }, dict);

            // Sets the private m_keys array to a single key while the values still hold two, so
            // the rebuild sees arrays of different lengths and the two entries stay.
            typeof(SerializableDictionary<string, int>).GetField("m_keys", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(dict, new[] { "x" });
            dict.OnAfterDeserialize();
            Assert.Equal(2, dict.Count);
        }
    }
}
