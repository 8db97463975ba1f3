namespace com.game.utils
{
    /// <summary>Random numbers on the engine's generator.</summary>
    public static class MathUtils
    {
        /// <summary>A roll in basis points, from 0 (included) to 10000 (excluded), to match rates given in basis points.</summary>
        public static int Random()
        {
            return UnityEngine.Random.Range(0, 10000);
        }

        /// <summary>A whole number from 0 (included) to max (excluded).</summary>
        public static int Random(int max)
        {
            return UnityEngine.Random.Range(0, max);
        }

        /// <summary>A whole number from min (included) to max (excluded).</summary>
        public static int Random(int min, int max)
        {
            return UnityEngine.Random.Range(min, max);
        }

        /// <summary>A whole number from min to max, both included.</summary>
        public static ulong Random(ulong min, ulong max)
        {
            if (max <= min)
            {
                return min;
            }
            return min + (ulong)(UnityEngine.Random.value * (max - min + 1));
        }

        /// <summary>An index of weights, each picked in proportion to its weight.</summary>
        public static int RandomByWeights(int[] weights)
        {
            int total = 0;
            foreach (int w in weights)
            {
                total += w;
            }
            int pick = Random(total);
            for (int i = 0; i < weights.Length; i++)
            {
                pick -= weights[i];
                if (pick < 0)
                {
                    return i;
                }
            }
            return weights.Length - 1;
        }
    }
}
