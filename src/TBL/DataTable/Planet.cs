using System.Collections.Generic;

namespace TBL.DataTable
{
    /// <summary>
    /// One row per stage, key = stage + 1 (1..90). ZombieCountID/Kind/Level are the zombie HQ
    /// spawn sequence as comma-separated lists of the same length. BossSpeed alone is read at
    /// boss index + 1 (UISetting).
    /// </summary>
    public class Planet
    {
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();

        public class Values
        {
            public int ID;
            public int NeedEnergy;
            public int MudhutEnergy;
            public int PeopleNumber;
            public float RepeatRate1;
            public float RepeatRate2;
            public float RepeatRate3;
            public float RepeatRate4;
            public float RepeatRate5;
            public int EnemyHQ;
            public int Limit;
            public float OutAttackTime;
            public float BossAttackTime;
            public string OutAttackClass;
            public int OutAttackKind;
            public int OutAttackLevel;
            public float ZombiePower;
            public int BossLevel;
            public float BossSpeed;
            public int PlanetCoin;
            public string ZombieCountID;
            public string ZombieCountKind;
            public string ZombieCountLevel;
        }
    }
}
