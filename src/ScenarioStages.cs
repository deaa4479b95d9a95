using System;
using System.Collections.Generic;
using UnityEngine;

public static class ScenarioStages
{
    /// <summary>
    /// Raised when the current sequence is drawn and a next one waits, so the GUI points at it.
    /// </summary>
    public static event Action GuiReactionTriggerNext;

    /// <summary>
    /// The draw stage: the picture is drawn one sequence (a group of contours) at a time, and the
    /// arrows move between them.
    /// </summary>
    public static class Stage_Draw
    {
        // Filled by the scenario, in order; only the current one is shown.
        public static List<GameObject> sequences = new List<GameObject>();
        public static int current;
        // Raised on a move so the GUI reselects the colour for the new sequence.
        public static bool trigger_random_color;
        private static float transition_end;

        public static bool IsTransitionaryState
        {
            get { return Time.time < transition_end; }
        }

        public static bool PrevIsPossible
        {
            get { return current > 0; }
        }

        public static bool NextIsPossible
        {
            get { return current < sequences.Count - 1; }
        }

        /// <summary>
        /// Forgets the picture when its level is left.
        /// </summary>
        public static void OnLevelWasLoaded()
        {
            sequences.Clear();
            current = 0;
            transition_end = 0f;
            trigger_random_color = false;
        }

        public static void PrevSequence()
        {
            if (PrevIsPossible)
                MoveTo(current - 1);
        }

        public static void NextSequence()
        {
            if (NextIsPossible)
                MoveTo(current + 1);
        }

        static void MoveTo(int index)
        {
            sequences[current].SetActive(false);
            current = index;
            sequences[current].SetActive(true);
            transition_end = Time.time + ContourAnalyzisSettings.Instance.ZoneFadeDuration;
            trigger_random_color = true;
        }

        internal static void ContourAccepted()
        {
            if (!NextIsPossible)
                return;
            foreach (var contour in sequences[current].GetComponentsInChildren<ContourDrawable>())
                if (contour.IsLiving)
                    return;
            if (GuiReactionTriggerNext != null)
                GuiReactionTriggerNext();
        }
    }
}
