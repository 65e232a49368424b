/*
 * The AnimalType overload matches only non-prey animals, and the PreyType overload matches only
 * prey. Both go through DestroyWhere, which first drops entries the engine has already destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// Keeps the prey and animals the spawner has put in the world, so they can be removed by kind.
    /// </summary>
    public class PreyMonitor : MonoBehaviour
    {
        private readonly List<AnimalPrey> spawned = new List<AnimalPrey>();

        public void AddPrey(AnimalPrey animal)
        {
            spawned.Add(animal);
        }

        public void DestroyPrey(AnimalType animalType)
        {
            DestroyWhere(animal => !animal.isPrey && animal.animalType == animalType);
        }

        public void DestroyPrey(PreyType preyType)
        {
            DestroyWhere(animal => animal.isPrey && animal.preyType == preyType);
        }

        public void DestroyAllPrey()
        {
            DestroyWhere(animal => true);
        }

        private void DestroyWhere(Predicate<AnimalPrey> match)
        {
            // Destroyed engine objects compare equal to null, so these entries leave the list
            // before any matching.
            spawned.RemoveAll(animal => animal == null);
            foreach (AnimalPrey animal in spawned.FindAll(match))
            {
                animal.Destroy();
            }
            // The matches are destroyed first and then dropped from tracking; entries that don't
            // match are kept.
            spawned.RemoveAll(match);
        }
    }
}
