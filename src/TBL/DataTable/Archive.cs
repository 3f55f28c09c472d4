using System.Collections.Generic;

namespace TBL.DataTable
{
    /// <summary>
    /// Achievements, key 1..8 (ZombieKill, Colleague, Star, Stage, LevelUp, PickUp, BossAttack,
    /// AboriginalRescue): goal and reward of tiers 1..5; StepKind is the reward sprite (Gem, Coin, Coupon).
    /// </summary>
    public class Archive
    {
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();

        public class Values
        {
            public int ID;
            public int StepMax1;
            public int StepMax2;
            public int StepMax3;
            public int StepMax4;
            public int StepMax5;
            public int StepReward1;
            public int StepReward2;
            public int StepReward3;
            public int StepReward4;
            public int StepReward5;
            public string StepKind;
        }
    }
}
