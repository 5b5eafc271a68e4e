/*
 * Maps a Parse Player object holding a facebookId and an integer progress, and wraps its queries
 * and saves in callbacks. Each async helper starts a coroutine on Coroutines.surrogate, which
 * starts a Parse task and waits frame by frame until the ContinueWith callback stores the finished
 * task. It then calls onDone with false if the task was canceled or faulted. FindOrCreatePlayer
 * chains a lookup and, when nothing matches, a save of a new player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Parse;
using Toolbox;

namespace ParseHelper
{
	[ParseClassName("Player")]
	public class Player : ParseObject
	{
		#region Properties

		[ParseFieldName("facebookId")]
		public string facebookId
		{
			get { return GetProperty<string>("facebookId"); }
			set { SetProperty<string>(value, "facebookId"); }
		}
		
		[ParseFieldName("progress")]
		public int progress
		{
			get { return GetProperty<int>("progress"); }
			set { SetProperty<int>(value, "progress"); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Records an increment on progress; IncrementPlayerProgress follows it with SaveAsync to
		/// send it.
		/// </summary>
		public void IncrementProgress(int amount = 1)
		{
			Increment("progress", amount);
		}
		
		public override string ToString()
		{
			return string.Format("[Player: facebookId={0}, progress={1}]", facebookId, progress);
		}

		#endregion
		
		public static void Register()
		{
			ParseObject.RegisterSubclass<Player>();
		}
	}
	
	public static class Utils
	{
		#region Find and add player
		
		/// <summary>
		/// If several players share the ID, the first found is returned. A new player starts at
		/// progress 0, and a failure of either step gives (false, null).
		/// </summary>
		public static void FindOrCreatePlayer(string facebookId, Action<bool, Player> onDone)
		{
			string[] ids = new string[1] { facebookId };
			
			FindPlayersInDatabase(ids, delegate(bool success, IEnumerable<Player> playersFound) {
				if (success) {
					if (playersFound.Count() > 0) {
						onDone(true, playersFound.First());
					} else {
						AddNewPlayerToDatabase(facebookId, delegate(bool added, Player playerAdded) {
							if (added) {
								onDone(true, playerAdded);
							} else {
								onDone(false, null);
							}
						});
					}
				} else {
					onDone(false, null);
				}
			});
		}
		
		public static void AddNewPlayerToDatabase(string facebookId, Action<bool, Player> onDone)
		{
			Player player = new Player();
			
			player.facebookId = facebookId;
			player.progress = 0;

			Coroutines.surrogate.StartCoroutine(AddNewPlayerToDatabase(player, onDone));
		}

		private static IEnumerator AddNewPlayerToDatabase(Player player, Action<bool, Player> onDone)
		{
			Task task = null;
			
			// The continuation only stores the finished task; the loop below notices it on a later
			// frame, so onDone runs from the coroutine, not from the continuation.
			player.SaveAsync().ContinueWith(t => {
				task = t;
			});
			
			while (task == null) {
				yield return null;
			}
			
			if (task.IsCanceled || task.IsFaulted) {
				onDone(false, null);
			} else {
				onDone(true, player);
			}
		}
		
		public static void FindPlayersInDatabase(IEnumerable<string> facebookIds, Action<bool, IEnumerable<Player>> onDone)
		{
			// Matches players whose facebookId equals any of the given IDs.
			var query = new ParseQuery<Player>().WhereContainedIn("facebookId", facebookIds);
			Coroutines.surrogate.StartCoroutine(FindPlayersInDatabase(query, onDone));
		}

		private static IEnumerator FindPlayersInDatabase(ParseQuery<Player> query, Action<bool, IEnumerable<Player>> onDone)
		{
			Task<IEnumerable<Player>> task = null;
			
			query.FindAsync().ContinueWith(t => {
				task = t;
			});
			
			while (task == null) {
				yield return null;
			}
			
			if (task.IsCanceled || task.IsFaulted) {
				onDone(false, null);
			} else {
				// An empty result still counts as success; FindOrCreatePlayer reads it as no
				// match.
				onDone(true, task.Result);
			}
		}
		
		#endregion
		#region Update from database
		
		public static void IncrementPlayerProgress(Player player, int amount, Action<bool> onDone)
		{
			player.IncrementProgress(amount);

			Coroutines.surrogate.StartCoroutine(IncrementPlayerProgress(player, onDone));
		}

		private static IEnumerator IncrementPlayerProgress(Player player, Action<bool> onDone)
		{
			Task task = null;
			
			player.SaveAsync().ContinueWith(t => {
				task = t;
			});
			
			while (task == null) {
				yield return null;
			}
			
			if (task.IsCanceled || task.IsFaulted) {
				onDone(false);
			} else {
				onDone(true);
			}
		}
		
		#endregion
		#region Working with friends list

		public static void RefreshPlayers(IEnumerable<Player> players, Action<bool> onDone)
		{
			Coroutines.surrogate.StartCoroutine(RefreshPlayersCR(players, onDone));
		}

		private static IEnumerator RefreshPlayersCR(IEnumerable<Player> players, Action<bool> onDone)
		{
			Task<IEnumerable<Player>> task = null;
			
			// onDone gets only a flag, so callers read the fetched values from the player objects
			// they passed in.
			ParseObject.FetchAllAsync(players).ContinueWith(t => {
				task = t;
			});
			
			while (task == null) {
				yield return null;
			}
			
			if (task.IsCanceled || task.IsFaulted) {
				onDone(false);
			} else {
				onDone(true);
			}
		}
		
		public static void TrackEvent(string name, IDictionary<string, string> dic)
		{
			Coroutines.surrogate.StartCoroutine(TrackEventCR(name, dic));
		}

		/// <summary>
		/// Waits for the task to finish, but there is no callback and the task's outcome is not
		/// read.
		/// </summary>
		private static IEnumerator TrackEventCR(string name, IDictionary<string, string> dic)
		{
			Task task = null;
			
			ParseAnalytics.TrackEventAsync(name, dic).ContinueWith(t => {
				task = t;
			});
			
			while (task == null) {
				yield return null;
			}
		}

		#endregion
	}
}
