/*
 * Tracks a seven-day daily-bonus cycle in PlayerPrefs using UTC dates. GetLastDateTime reads the
 * last claim day, getDailyBonusDay and CanShowBonus compare it with now, and SaveReceiveState
 * records a claim. A bonus is due once at least one whole day has passed since the stored
 * midnight.
 */
using UnityEngine;
using System;
using System.Globalization;
public class DailyTimeManger : MonoBehaviour {
		
		public static DailyTimeManger instance;
		
		void Awake()
		{
				instance = this;
		}
		
		public static DailyTimeManger Instance{
				get{
						if(instance == null){
								instance = FindObjectOfType<DailyTimeManger>();
						}
						return instance;
				}
		}
		
		/// <summary>
		/// Returns the next day index 0-6 when a bonus is due, else -1. For example, a last day of
		/// 6 wraps to 0, and the first-run default of -1 gives 0.
		/// </summary>
		public int getDailyBonusDay(){
			
			TimeSpan span = DateTime.UtcNow-GetLastDateTime();

			int todayIdx = LastRewardDay();

			if((int)span.TotalDays>=1){
								
				todayIdx++;
				
				if(todayIdx>=7)
				{
						todayIdx = 0;
				}

				return todayIdx;
			}
			
			return -1;
		}
		
		public int getBonusAlreadyGetCount ()
		{
			
			return PlayerPrefs.GetInt ("GetBounsCount1", -1);
		}
		
		public int LastRewardDay ()
		{
			return PlayerPrefs.GetInt ("CanreceiveDays1", -1);
		}
		
		
		
		public DateTime GetLastDateTime ()
		{
				// With no saved claim, InitDateTime supplies midnight two days back, so the span
				// is at least two days and a first bonus is due immediately.
				return DateTime.Parse (PlayerPrefs.GetString ("LastReceiveTime1", InitDateTime().ToString (CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
		}
		
		
		public static DateTime InitDateTime ()
		{
				DateTime now = DateTime.UtcNow;
				return new DateTime (now.Year, now.Month, now.Day, 0, 0, 0).AddDays (-2);
		}
		
		public static DateTime GetToday ()
		{
			DateTime now = DateTime.UtcNow;
			
			return new DateTime(now.Year, now.Month, now.Day, 0, 0, 0);
		}
		
		
		public void SaveReceiveState (int receiveday)
		{
				// The count defaults to -1, so the first claim stores 0.
				PlayerPrefs.SetInt ("GetBounsCount1", getBonusAlreadyGetCount () + 1);
				// Storing today's UTC midnight rather than the claim time makes the next bonus due
				// at the next UTC midnight; a claim at 23:00 allows another at 00:00.
				PlayerPrefs.SetString ("LastReceiveTime1", GetToday ().ToString (CultureInfo.InvariantCulture));
				PlayerPrefs.SetInt ("CanreceiveDays1", receiveday);
		}
		
		public bool CanShowBonus(){
				if((int)(DateTime.UtcNow-GetLastDateTime()).TotalDays>=1)
						return true;
				else
						return false;
		}
}
