/*
 * Steps between ordered run levels one config at a time. Add keeps configs sorted by Level, and
 * each Step call moves at most one level toward WantedRunLevel by calling the next config's
 * UpgradeTo or the active config's Downgrade. A delegate that returns false or throws sets a retry
 * delay, 30 s unless it changes msTimeout, during which Step returns false. Changing
 * WantedRunLevel clears that delay.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Fensanix.Foundation.HWInterfacing
{
	internal class RunLevelConfig
	{
		public RunLevelConfig(int level, RunLevelCodeDelegate upgradeTo = null, RunLevelCodeDelegate downgrade = null)
		{
			Level = level;
			UpgradeTo = upgradeTo;
			Downgrade = downgrade;
		}

		//method must return false if runlevel should be changed after msTimeout milliseconds
		public delegate bool RunLevelCodeDelegate(RunLevelConfig runLevel, ref int msTimeout);

		public int Level;
		public RunLevelCodeDelegate UpgradeTo, Downgrade;
	}

	internal class RunLevelHandler
	{
		public RunLevelHandler()
		{
			m_runLevelConfigs = new List<RunLevelConfig>();
			m_activeRunLevelConfigIndex = -1;
		}

		public int ActiveRunLevel
		{ get; private set; }

		public int WantedRunLevel
		{
			get { return m_wantedRunLevel; }
			set
			{
				if (m_wantedRunLevel != value)
				{
					m_wantedRunLevel = value;
					m_timeout = 0;
				}
			}
		}

		/// <summary>
		/// A config whose Level equals existing ones is inserted before them.
		/// </summary>
		public void Add(RunLevelConfig runLevel)
		{
			int i = 0;
			for (; i < m_runLevelConfigs.Count; i++)
			{
				if (m_runLevelConfigs[i].Level >= runLevel.Level)
				{ break; }
			}

			m_runLevelConfigs.Insert(i, runLevel);
		}

		/// <summary>
		/// Returns true after a step or when already at the wanted level. With configs at 1, 3 and
		/// 5, active level 0 and wanted level 4, calls reach 1, then 3, then keep returning false
		/// because 5 exceeds 4. An m_timeout of 0 means no delay, so a deadline that lands on 0 is
		/// stored as 1.
		/// </summary>
		public bool Step()
		{
			if (m_timeout != 0)
			{
				if ((System.Environment.TickCount - m_timeout) < 0)
				{ return false; }

				m_timeout = 0;
			}

			int timeout = 30000;
			if (ActiveRunLevel < WantedRunLevel)
			{
				if (m_activeRunLevelConfigIndex < m_runLevelConfigs.Count - 1
					&& m_runLevelConfigs[m_activeRunLevelConfigIndex + 1].Level <= WantedRunLevel)
				{
					try
					{
						RunLevelConfig rlc = m_runLevelConfigs[m_activeRunLevelConfigIndex + 1];
						if (rlc.UpgradeTo == null || rlc.UpgradeTo(rlc, ref timeout))
						{
							m_activeRunLevelConfigIndex++;
							ActiveRunLevel = rlc.Level;
							return true;
						}
					}
					catch (Exception ex)
					{ s_log.Warn("", ex); }

					m_timeout = System.Environment.TickCount + timeout;
					if (m_timeout == 0)
					{ m_timeout = 1; }
				}
			}
			else
			if (ActiveRunLevel > WantedRunLevel)
			{
				if (m_activeRunLevelConfigIndex >= 0)
				{
					try
					{
						RunLevelConfig rlc = m_runLevelConfigs[m_activeRunLevelConfigIndex];
						if (rlc.Downgrade == null || rlc.Downgrade(rlc, ref timeout))
						{
							// Below the lowest config, ActiveRunLevel just drops by one per step.
							if (--m_activeRunLevelConfigIndex >= 0)
							{ ActiveRunLevel = m_runLevelConfigs[m_activeRunLevelConfigIndex].Level; }
							else
							{ ActiveRunLevel--; }
							return true;
						}
					}
					catch (Exception ex)
					{ s_log.Warn("", ex); }

					m_timeout = System.Environment.TickCount + timeout;
					if (m_timeout == 0)
					{ m_timeout = 1; }
				}
			}
			else
			{ return true; }

			return false;
		}

		private List<RunLevelConfig> m_runLevelConfigs;
		private int m_activeRunLevelConfigIndex;

		private int m_timeout;
		private int m_wantedRunLevel;

		private static readonly Foundation.Diagnostics.ILog s_log = Foundation.Diagnostics.LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
	}
}
