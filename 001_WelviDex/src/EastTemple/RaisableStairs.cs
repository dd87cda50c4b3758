/*
 * Keeps one of four pairs of foldable staircases raised and switches between them on index slider
 * input. Start raises the pair at index 0. Each switch folds down the current pair, moves the
 * index with wrap-around and raises the new pair. Inputs within interactionDelay seconds of the
 * last switch are ignored.
 */
using UnityEngine;

namespace EastTemple
{
    public class RaisableStairs : MonoBehaviour
    {
        private const int MAX_INDEX = 3;
        private int index = 0;

        [SerializeField] private StairSet firstSet;
        [SerializeField] private StairSet secondSet;
        [SerializeField] private StairSet thirdSet;
        [SerializeField] private StairSet fourthSet;
        [SerializeField] private float interactionDelay = 1f;

        private StairSet[] sets;
        private float lastSwitch;

        public void Start()
        {
            sets = new StairSet[4];
            sets[0] = firstSet;
            sets[1] = secondSet;
            sets[2] = thirdSet;
            sets[3] = fourthSet;

            sets[index].First.FoldUp();
            sets[index].Second.FoldUp();
        }

        public void Input(IndexSliderEventArgs args)
        {
            if (args.Value != 0 && lastSwitch + interactionDelay < Time.time)
                Switch(args.Value);
        }

        private void Switch(int delta)
        {
            var newIndex = index + delta;
            // Out-of-range indexes jump to the other end rather than wrapping by remainder: from
            // 0, a delta of -1 gives 3, and from 3, a delta of +1 gives 0.
            if (newIndex < 0) newIndex = MAX_INDEX;
            if (newIndex > MAX_INDEX) newIndex = 0;

            sets[index].First.FoldDown();
            sets[index].Second.FoldDown();

            index = newIndex;

            sets[index].First.FoldUp();
            sets[index].Second.FoldUp();
            lastSwitch = Time.time;
        }
    }

    [System.Serializable]
    public struct StairSet
    {
        [SerializeField] private FoldableStaircase first;
        [SerializeField] private FoldableStaircase second;

        public FoldableStaircase Second
        {
            get { return second; }
        }

        public FoldableStaircase First
        {
            get { return first; }
        }
    }
}
