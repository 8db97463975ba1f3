/*
 * Holds the refine mode's shared state: current energy, the per-stage info list from the server,
 * and the wave range of the stage being entered. Setting energy, replacing the info list or
 * updating waves raises a dataUpdated code that FiveRefineView listens for. Info requests and
 * reward claims go to the server as module 8 messages 41 and 43.
 */
using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using com.game.data;
using Com.Game.Module.FiveRefine;
using Com.Game.Module.Waiting;
using Proto;
using com.game;
using System.IO;

namespace Com.Game.Module.FiveRefine
{
	public class FiveRefineMode : BaseMode<FiveRefineMode>
	{
		public const byte REWARD_FREE = 0;

		public const byte REWARD_DOUBLE = 1;

		public const int MAX_GRADE = 3;

		public ushort curWave = 1;

		public ushort maxWave = 3;
		public const byte MaxEnergy = 100;

		public readonly int UPDATE_ENERGY = 1;

		public readonly int UPDATE_REFINE_INFO = 2;

		private int _curEnergy;

		public int CurEnergy
		{
			get
			{
				return _curEnergy;
			}
			set
			{
				_curEnergy = value;
				// Raised on every set, even when the value is unchanged.
				DataUpdate(UPDATE_ENERGY);
			}
		}

		public List<PCustomDataType.PTrialInfo> refineList { get; private set; }

		/// <summary>
		/// These three arrays run in parallel by stage index 0 to 4, matching the five cards
		/// FiveRefineView creates; map i, monster i and scale i belong together.
		/// </summary>
		public uint[] RefineMapIds = new uint[5]
		{
			93001u,
			93002u,
			93003u,
			93004u,
			93005u
		};

		public uint[] RefineMonsterIds = new uint[5]
		{
			930000u,
			930100u,
			930200u,
			930300u,
			930400u
		};

		public float[] RefineMonsterScales = new float[5]
		{
			105f,
			120f,
			100f,
			120f,
			120f
		};

		/// <summary>
		/// Linear search by map id; returns null when no list has arrived yet or when the map is
		/// absent.
		/// </summary>
		public PCustomDataType.PTrialInfo GetRefineInfo(uint mapId)
		{
			if (refineList == null)
			{
				return null;
			}
			for (int i = 0; i < refineList.Count; i++)
			{
				if (refineList[i].mapid == mapId)
				{
					return refineList[i];
				}
			}
			return null;
		}

		public void UpdateRefineInfo(List<PCustomDataType.PTrialInfo> infoList)
		{
			refineList = infoList;
			DataUpdate(UPDATE_REFINE_INFO);
		}

		public bool IsStrenStoneMap(uint mapId)
		{
			for (int i = 0; i < RefineMapIds.Length; i++)
			{
				if (RefineMapIds[i] == mapId)
				{
					return true;
				}
			}
			return false;
		}

		public void RequestRefineInfo()
		{
			MemoryStream memoryStream = new MemoryStream();
			Module_8.write_8_41(memoryStream);
			AppNet.gameNet.send(memoryStream, 8, 41);
			Singleton<WaitingView>.Instance.OpenView();
		}

		/// <summary>
		/// type is REWARD_FREE or REWARD_DOUBLE, as FiveRefineRewardView passes 0 or 1.
		/// </summary>
		public void GetReward(byte type)
		{
			MemoryStream memoryStream = new MemoryStream();
			Module_8.write_8_43(memoryStream, type);
			AppNet.gameNet.send(memoryStream, 8, 43);
		}

		public int GetDoubleSweepPirce(uint totalDiam)
		{
			SysPriceVo dataById = com.game.manager.BaseDataMgr.instance.GetDataById<SysPriceVo>(4703u);
			// Divides the total by 10, multiplies by the first price entry and rounds halves up: a
			// total of 15 with price 1 gives 1.5, then 2.
			return (int)Math.Round((double)(totalDiam / 10f * (float)dataById.diam[0]), MidpointRounding.AwayFromZero);
		}

		public void UpdateWaveInfo(ushort wave, ushort waveSum)
		{
			curWave = wave;
			maxWave = waveSum;
			if (curWave <= 0)
			{
				curWave = 1;
			}
			// Wave changes are announced with the energy code, so listeners refresh their energy
			// display.
			DataUpdate(UPDATE_ENERGY);
		}
	}
}
