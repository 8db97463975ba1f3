/*
 * Holds one hit's damage for floating damage text. The damage is split into normal, fire, thunder
 * and ice parts, plus a separate real value. Hits are merged with AddValue, multiplied with Scale,
 * and zeroed with Clear, which reuses Scale. Assigning Name marks the record as in use.
 */
namespace com.game.module.fight.arpg
{
    /// <summary>
    /// 跳字信息类
    /// </summary>
    public class CacheDamageVo
    {
     
        public CacheDamageVo()
        {
            
        }
        private double damageNomal;

        private double damageFire;

        private double damageThunder;

        private double damageIce;

        private string _Name;

        private double damageReal;


        private ulong id;

        public ulong Id
        {
            get { return id; }
            set { id = value; }
        }

        public double DamageReal
        {
            get => damageReal;
            set => damageReal = value;
        }

        public string Name
        {
            get => _Name;
            set
            {
                // Setting a name is what flags the record as in use. Clear leaves Name, Id and
                // IsBeUse unchanged.
                IsBeUse = true;
                _Name = value;
            }
        }

        /// <summary>
        /// 是否使用中
        /// </summary>
        public bool IsBeUse { get; set; }

        public double DamageAll
        {
            // DamageReal is not part of this total: with normal 10, fire 5 and real 7, DamageAll
            // is 15.
            get { return damageNomal + damageFire + damageThunder + damageIce; }
        }

        public double DamageNormal
        {
            get => damageNomal;
            set => damageNomal = value;
        }

        public double DamageFire
        {
            get => damageFire;
            set => damageFire = value;
        }

        public double DamageThunder
        {
            get => damageThunder;
            set => damageThunder = value;
        }

        public double DamageIce
        {
            get => damageIce;
            set => damageIce = value;
        }

        /// <summary>
        /// Merges all five values, including DamageReal. A null cdvo throws on the first read.
        /// </summary>
        public void AddValue(CacheDamageVo cdvo)
        {
            DamageNormal += cdvo.DamageNormal;
            DamageFire += cdvo.DamageFire;
            DamageThunder += cdvo.DamageThunder;
            DamageIce += cdvo.DamageIce;
            DamageReal += cdvo.DamageReal;
        }


        /// <summary>
        /// Unlike the other overload, this one leaves DamageReal unchanged.
        /// </summary>
        public void AddValue(double damageNormal, double damageFire, double damageThunder, double damageIce)
        {
            DamageNormal += damageNormal;
            DamageFire += damageFire;
            DamageThunder += damageThunder;
            DamageIce += damageIce;
        }


        /// <summary>
        /// Scales every part, so DamageAll scales by the same factor: a scale of 0.5 turns a total
        /// of 20 into 10.
        /// </summary>
        public void Scale(double scale)
        {
            DamageNormal *= scale;
            DamageFire *= scale;
            DamageThunder *= scale;
            DamageIce *= scale;
            DamageReal *= scale;
        }

        public void Clear()
        {
            // Multiplying by zero sets all five finite damage values to 0.
            Scale(0);
        }
    }
}
