/*
 * Stores numeric attributes alongside two check values derived from them, so that a change made
 * outside the setter is caught on the next read. Each mixer's Value setter stores the number and
 * calls EncodeValue. The getter calls CheckValue, which runs DecodeValue to rebuild both check
 * values and compare them. On a mismatch, HandleCheat shows a message and quits the app, and the
 * getter returns 0. The random numbers mixed in are drawn once per run and shared by every
 * instance.
 */
using System;


namespace com.game.Public.core
{
	public class BaseAttrMixer
	{
		/// <summary>
		/// Drawn once, when the type is first initialized. Integer Random.Range excludes its upper
		/// bound, so RandomNumber1 lies in 1..99999 and RandomNumber2 in 101..998.
		/// </summary>
		public static uint RandomNumber1 = (uint)UnityEngine.Random.Range (1, 100000);
		public static uint RandomNumber2 = (uint)UnityEngine.Random.Range (101, 999);

		public BaseAttrMixer ()
		{
		}

		protected bool CheckValue ()
		{
			bool flag = this.DecodeValue ();
			if (!flag) {
				this.HandleCheat ();
			}
			return flag;
		}

		/// <summary>
		/// The base version always fails, so a subclass must override both DecodeValue and
		/// EncodeValue with matching formulas.
		/// </summary>
		protected virtual bool DecodeValue ()
		{
			return false;
		}

		protected virtual void EncodeValue ()
		{
		}

		/// <summary>
		/// Shows the message and schedules Application.Quit two seconds later, so the text is on
		/// screen before the app closes.
		/// </summary>
		private void HandleCheat ()
		{
			Public.Message.MessageManager.Show (LanguageManager.GetWord ("BaseRoleVo_100"), Public.Message.MessageManager.ShowType.NORMAL);
            vp_Timer.In(2f, delegate () {
				UnityEngine.Application.Quit ();
			});
		}
	}



	public class IntMixer : BaseAttrMixer
	{
		protected int encodeValue1;
		protected int encodeValue2;

		private int _value;

		public IntMixer ()
		{
			// These random values are placeholders that the first Value set replaces. Until then
			// _value is 0, and the check passes anyway.
			this.encodeValue1 = UnityEngine.Random.Range (1, 10000);
			this.encodeValue2 = UnityEngine.Random.Range (101, 999);
		}

		protected override bool DecodeValue ()
		{
			// + binds tighter than <<, so both sides compute (value + n) << k. With value 5,
			// RandomNumber1 1000 and RandomNumber2 200, encodeValue1 = (205<<4)+1000 = 4280 and
			// encodeValue2 = (1005<<2)+200 = 4220. A zero value passes without any comparison.
			return (this.encodeValue1 == ((this._value + (int)BaseAttrMixer.RandomNumber2 << 4) + (int)BaseAttrMixer.RandomNumber1) && 
				(this.encodeValue2 == ((this._value + (int)BaseAttrMixer.RandomNumber1 << 2) + (int)BaseAttrMixer.RandomNumber2))) || this._value == 0;
		}

		protected override void EncodeValue ()
		{
			this.encodeValue1 = ((this._value + (int)BaseAttrMixer.RandomNumber2 << 4) + (int)BaseAttrMixer.RandomNumber1);
			// The extra parentheses here give the same result as the unparenthesized form in
			// DecodeValue, because of that operator precedence.
			this.encodeValue2 = (((this._value + (int)BaseAttrMixer.RandomNumber1) << 2) + (int)BaseAttrMixer.RandomNumber2);
		}

		public int Value {
			get {
				if (base.CheckValue ()) {
					return this._value;
				} else {
					// On a failed check, 0 is returned instead of the stored value, after
					// HandleCheat has already begun the quit.
					return 0;
				}
			}
			set {
				// This setter is the only code path that keeps the check values in step with
				// _value.
				this._value = value;
				EncodeValue ();
			}
		}
	}

    public class UintMixer : BaseAttrMixer
    {
        protected uint encodeValue1;
        protected uint encodeValue2;

        private uint _value;

        public UintMixer(uint val = 0)
		{
			this.encodeValue1 = (uint)UnityEngine.Random.Range (1, 10000);
			this.encodeValue2 = (uint)UnityEngine.Random.Range (101, 999);
            // Assigning through Value encodes the starting value at once, unlike the IntMixer
            // constructor.
            this.Value = val;
        }

        protected override bool DecodeValue()
        {
			// Uses the same scheme as IntMixer, with MeVo.RandomNumber and Main.RandomNumber also
			// added into both formulas, all in uint arithmetic.
			return (this.encodeValue1 == ((this._value + BaseAttrMixer.RandomNumber2 + vo.MeVo.RandomNumber << 4) + BaseAttrMixer.RandomNumber1 + Main.RandomNumber) && 
                this.encodeValue2 == ((this._value + BaseAttrMixer.RandomNumber1 + Main.RandomNumber << 2) + BaseAttrMixer.RandomNumber2 + vo.MeVo.RandomNumber))
                || this._value == 0;
		}

        protected override void EncodeValue()
        {
			this.encodeValue1 = (this._value + BaseAttrMixer.RandomNumber2 + vo.MeVo.RandomNumber << 4) + BaseAttrMixer.RandomNumber1 + Main.RandomNumber;
			this.encodeValue2 = ((this._value + BaseAttrMixer.RandomNumber1 + Main.RandomNumber) << 2) + BaseAttrMixer.RandomNumber2 + vo.MeVo.RandomNumber;
		}

        public uint Value
		{
			get
			{
                if (base.CheckValue())
				{
					return this._value;
				}
				else
				{
					return 0;
				}
			}
			set
			{
				this._value = value;
				EncodeValue();
			}
		}
    }

    public class UlongMixer : BaseAttrMixer
    {
		protected ulong encodeValue1;
		protected ulong encodeValue2;

        private ulong _value;

		public UlongMixer(ulong val = 0)
		{
			this.encodeValue1 = (uint)UnityEngine.Random.Range(1, 10000);
			this.encodeValue2 = (uint)UnityEngine.Random.Range(101, 999);
			this.Value = val;
		}

		protected override bool DecodeValue()
		{
            // Mirrors UintMixer exactly, in ulong arithmetic.
            return (this.encodeValue1 == ((this._value + BaseAttrMixer.RandomNumber2 + vo.MeVo.RandomNumber << 4) 
                + BaseAttrMixer.RandomNumber1 + Main.RandomNumber) &&
				   this.encodeValue2 == ((this._value + BaseAttrMixer.RandomNumber1 + Main.RandomNumber << 2) 
                + BaseAttrMixer.RandomNumber2 + vo.MeVo.RandomNumber))
                || this._value == 0;
		}

		protected override void EncodeValue()
		{
			this.encodeValue1 = (this._value + BaseAttrMixer.RandomNumber2 + vo.MeVo.RandomNumber << 4) + BaseAttrMixer.RandomNumber1 + Main.RandomNumber;
			this.encodeValue2 = ((this._value + BaseAttrMixer.RandomNumber1 + Main.RandomNumber) << 2) + BaseAttrMixer.RandomNumber2 + vo.MeVo.RandomNumber;
		}

		public ulong Value
		{
			get
			{
				if (base.CheckValue())
				{
					return this._value;
				}
				else
				{
					return 0;
				}
			}
			set
			{
				this._value = value;
				EncodeValue();
			}
		}
	}
}
