/*
 * Tracks which needed objects have been placed. It turns the solved state, and the optional
 * SolvedObject, on once all are in and off again when one is taken out. The player's actions find
 * the puzzle through its trigger.
 */
using System.Collections.Generic;
using Colina.Interaction;
using Colina.Player;
using UnityEngine;

namespace Colina.Puzzles
{
    /// <summary>Solved by placing every needed object.</summary>
    public class Colina_Puzzle : MonoBehaviour
    {
        public List<Colina_Object.Id> NeededObjects = new(), PlacedObjects = new();
        public GameObject SolvedObject;
        public bool IsSolved;

        /// <summary>Places a needed id not held yet; the last one solves the puzzle.</summary>
        public bool AddObject(Colina_Object.Id id)
        {
            // Unneeded ids and ids already placed return false with no change, which lets the
            // caller keep the item.
            if (!NeededObjects.Contains(id) || PlacedObjects.Contains(id)) { return false; }
            PlacedObjects.Add(id);
            // With NeededObjects {Book1, Book2} and Book1 already placed, adding Book2 makes every
            // needed id present and solves the puzzle.
            if (!IsSolved && NeededObjects.TrueForAll(PlacedObjects.Contains))
            {
                solve(true);
            }
            return true;
        }

        /// <summary>Takes a placed object out; a solved puzzle is unsolved again.</summary>
        public void RemoveObject(Colina_Object.Id id)
        {
            // Removing an id that was never placed returns false and leaves the state as it is.
            if (PlacedObjects.Remove(id) && IsSolved)
            {
                solve(false);
            }
        }

        void solve(bool on)
        {
            IsSolved = on;
            // SolvedObject is optional, and IsSolved is set either way.
            if (SolvedObject != null) { SolvedObject.SetActive(on); }
        }

        void OnTriggerEnter(Collider other)
        {
            if (Colina_PlayerControl.IsPlayer(other))
            {
                Colina_PlayerControl.Instance.PActions.puzzle = this;
            }
        }

        void OnTriggerExit(Collider other)
        {
            if (Colina_PlayerControl.IsPlayer(other) && Colina_PlayerControl.Instance.PActions.puzzle == this)
            {
                Colina_PlayerControl.Instance.PActions.puzzle = null;
            }
        }
    }
}
