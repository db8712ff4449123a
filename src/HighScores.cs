/*
 * Keeps four ten-entry high-score tables in static arrays and moves them to and from a file named
 * scores.sav in a storage container. The instance properties read and write those statics, so
 * every HighScores object, including one built by XmlSerializer, shares the same tables. Load and
 * ChangeDevice open the storage-device selector; its callback stores Device and, for Load, reads
 * the file, while Save and UpdateHighScores write through a device already chosen and connected.
 * Storage errors are caught and raise StorageFailure instead of propagating, and the menu screens
 * show a storage warning while that flag or StorageDeviceChanged is set or Device is null.
 */
using System;
using System.IO;
using System.Xml.Serialization;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace CowCatch
{
    public class HighScores
    {
        #region Variables

        #region Enumerations
        private enum Data
        {
            Read,
            Write
        }
        #endregion

        #region Private
        /// <summary>
        /// Each table runs from the highest score at index 0 to the lowest at index 9, and the
        /// methods below index them 0 to 9 directly.
        /// </summary>
        private static HighScore[] standard = new HighScore[10];
        private static HighScore[] timed = new HighScore[10];
        private static HighScore[] standardHardcore = new HighScore[10];
        private static HighScore[] timedHardcore = new HighScore[10];
        private static IAsyncResult result;
        /// <summary>
        /// Passed as the state object of each selector request.
        /// </summary>
        private static object stateobj;
        #endregion
        #region Public
        /// <summary>
        /// Set by the selector callbacks; Load and ChangeDevice clear it before each new selection,
        /// so it is null until a device is chosen.
        /// </summary>
        public static StorageDevice Device;
        /// <summary>
        /// Raised by any storage call below that throws.
        /// </summary>
        public static bool StorageFailure = false;
        /// <summary>
        /// Raised by StorageDevice_DeviceChanged when the chosen device is no longer connected.
        /// </summary>
        public static bool StorageDeviceChanged = false;
        #endregion
        #endregion

        #region Accessors/Mutators

        /// <summary>
        /// Instance properties over the static fields, so XmlSerializer writes and reads these four
        /// arrays as the saved data.
        /// </summary>
        public HighScore[] Standard
        {
            get { return standard; }
            set { standard = value; }
        }
        public HighScore[] Timed
        {
            get { return timed; }
            set { timed = value; }
        }
        public HighScore[] StandardHardcore
        {
            get { return standardHardcore; }
            set { standardHardcore = value; }
        }
        public HighScore[] TimedHardcore
        {
            get { return timedHardcore; }
            set { timedHardcore = value; }
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Selector callback for Load: it stores the chosen device and reads the save only when
        /// Device is non-null and connected; otherwise the tables stay as they were.
        /// </summary>
        private static void GetLoadDevice(System.IAsyncResult result)
        {
            try
            {
                Device = StorageDevice.EndShowSelector(result);
                if (Device != null && Device.IsConnected)
                {
                    LoadData(Device);
                }
            }
            catch
            {
                StorageFailure = true;
            }
        }
        /// <summary>
        /// Same checks as GetLoadDevice, but writes the current tables instead of reading them.
        /// </summary>
        private static void GetSaveDevice(System.IAsyncResult result)
        {
            try
            {
                Device = StorageDevice.EndShowSelector(result);
                if (Device != null && Device.IsConnected)
                {
                    SaveData(Device);
                }
            }
            catch
            {
                StorageFailure = true;
            }
        }
		/// <summary>
		/// Only records the chosen device, for ChangeDevice; nothing is read or written until a
		/// later call.
		/// </summary>
		private static void GetDevice(System.IAsyncResult result)
		{
			try
			{
				Device = StorageDevice.EndShowSelector(result);
			}
			catch
			{
				StorageFailure = true;
			}
		}
        /// <summary>
        /// Fills every table with defaults from 10000 down to 1000 in steps of 1000 (index 0 gets
        /// 10000, index 9 gets 1000). It also hooks DeviceChanged, once however often it runs.
        /// </summary>
        public static void Init()
        {
            HighScore default_score;

            for (int index = 0; index < 10; ++index)
            {
                default_score = new HighScore();
                default_score.Player = "Player";
                default_score.Score = (10 - index) * 1000;

                standard[index] = default_score;
                // Each rank's default object is shared by all four tables;
                // UpdateGameTypeHighScores builds new arrays and new entries rather than changing
                // these objects.
                timed[index] = default_score;
                standardHardcore[index] = default_score;
                timedHardcore[index] = default_score;
            }

            StorageDevice.DeviceChanged -=
                        new EventHandler<EventArgs>(StorageDevice_DeviceChanged);
            StorageDevice.DeviceChanged +=
                        new EventHandler<EventArgs>(StorageDevice_DeviceChanged);
        }
        /// <summary>
        /// Only a disconnect of the current device counts; a change while Device is null or still
        /// connected leaves the flag alone.
        /// </summary>
        private static void StorageDevice_DeviceChanged(object sender, EventArgs e)
        {
            // If Device isn't connected, flag the change.
            if (Device != null && !Device.IsConnected)
                StorageDeviceChanged = true;
        }
        public static void ChangeDevice()
        {
            try
            {
                // BeginShowSelector cannot open while the Guide is already showing, so the call is
                // skipped in that case, as it is after Load has opened its own selector.
                if (!Guide.IsVisible)
                {
                    // Clearing Device and resetting the tables makes the screens show defaults and
                    // the storage warning until a device is chosen and its save has loaded.
                    Device = null;

                    stateobj = "Location of High Scores";
                    Init();
                    Load();
                    if (!Guide.IsVisible)
                        StorageDevice.BeginShowSelector(new AsyncCallback(GetDevice),
                                stateobj);
                }
            }
            catch
            {
                StorageFailure = true;
            }
        }
        /// <summary>
        /// Returns as soon as the selector is requested; the tables change later, when
        /// GetLoadDevice runs LoadData. Nothing happens while the Guide is visible.
        /// </summary>
        public static void Load()
        {
            try
            {
                if (!Guide.IsVisible)
                {
                    Device = null;

                    stateobj = "Location of High Scores";
                    StorageDevice.BeginShowSelector(new AsyncCallback(GetLoadDevice),
                            stateobj);
                }
            }
            catch
            {
                StorageFailure = true;
            }
        }
        private static void LoadData(StorageDevice device)
        {
            try
            {
                // The container open is awaited by blocking on its wait handle rather than through
                // a callback, so this runs synchronously inside the selector callback.
                IAsyncResult result;
                // Open a storage container
                result = device.BeginOpenContainer("Cow Catch", null, null);

                // Wait for the WaitHandle to become signaled
                result.AsyncWaitHandle.WaitOne();

                // Open the container
                StorageContainer container = device.EndOpenContainer(result);

                // Close the wait handle
                result.AsyncWaitHandle.Close();


                // SaveData uses the same container name and file name.
                string filename = "scores.sav";

                // Check to see whether the save exists
                if (!container.FileExists(filename))
                {
                    // Dispose the container, for safety
                    container.Dispose();
                    // No save exists yet, so the tables keep their current values.
                    return;
                }

                // Open the file
                Stream stream = container.OpenFile(filename, FileMode.Open);
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(HighScores));

                    // If the XML cannot be read, the exception skips the assignments below, the
                    // finally block still closes the stream and container, and the outer catch
                    // raises StorageFailure with the tables unchanged.
                    HighScores temp_scores = (HighScores)serializer.Deserialize(stream);

                    standard = temp_scores.Standard;
                    timed = temp_scores.Timed;
                    standardHardcore = temp_scores.StandardHardcore;
                    timedHardcore = temp_scores.TimedHardcore;
                }
                finally
                {
                    // Close the file, even when it could not be read
                    stream.Close();

                    // Dispose the container
                    container.Dispose();
                }
            }
            catch
            {
                StorageFailure = true;
            }
        }
        /// <summary>
        /// Writes only to a chosen, connected device; with Device null the call returns without
        /// saving and without raising StorageFailure.
        /// </summary>
        public static void Save()
        {
            try
            {
                if (Device != null && Device.IsConnected)
                {
                    SaveData(Device);
                }
            }
            catch
            {
                StorageFailure = true;
            }
        }
        private static void SaveData(StorageDevice device)
        {
            try
            {
                // Opens the container with the same blocking wait as LoadData.
                IAsyncResult result;
                // Open a storage container
                result = device.BeginOpenContainer("Cow Catch", null, null);

                // Wait for the WaitHandle to become signaled
                result.AsyncWaitHandle.WaitOne();

                // Open the container
                StorageContainer container = device.EndOpenContainer(result);

                // Close the wait handle
                result.AsyncWaitHandle.Close();


                string filename = "scores.sav";

                Stream stream = null;
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(HighScores));

                    // The tables are serialized before the old save is deleted, so a failure keeps
                    // it. A new instance is enough here because its properties expose the static
                    // tables.
                    MemoryStream buffer = new MemoryStream();
                    serializer.Serialize(buffer, new HighScores());

                    // Check to see whether the save exists
                    if (container.FileExists(filename))
                        // Delete the file so that we can start fresh
                        container.DeleteFile(filename);

                    // Create the file
                    stream = container.CreateFile(filename);
                    // WriteTo copies the whole buffer regardless of its current position, so the
                    // buffer need not be rewound after serializing.
                    buffer.WriteTo(stream);
                }
                finally
                {
                    // Close the file, even when the write failed
                    if (stream != null)
                        stream.Close();

                    // Dispose the container
                    container.Dispose();
                }
            }
            catch
            {
                StorageFailure = true;
            }
        }
        /// <summary>
        /// A game type outside the four cases returns false.
        /// </summary>
        public bool CheckHighScore(eGameType gameType, int score)
        {
            switch (gameType)
            {
                case eGameType.Standard:
                    return CheckGameTypeHighScore(standard, score);
                case eGameType.Timed:
                    return CheckGameTypeHighScore(timed, score);
                case eGameType.StandardHardcore:
                    return CheckGameTypeHighScore(standardHardcore, score);
                case eGameType.TimedHardcore:
                    return CheckGameTypeHighScore(timedHardcore, score);
                default:
                    break;
            }
            return false;
        }
        private bool CheckGameTypeHighScore(HighScore[] highScores, int score)
        {
            // True when the score is strictly above any entry; with the defaults, 1500 qualifies
            // by beating 1000, but 1000 itself does not.
            for (int index = 0; index < 10; ++index)
                if (score > highScores[index].Score)
                    return true;

            return false;
        }
        /// <summary>
        /// Inserts the score without calling CheckHighScore first, then saves; Save skips the write
        /// when no connected device is chosen.
        /// </summary>
        public void UpdateHighScores(eGameType gameType, int score)
        {
            switch (gameType)
            {
                case eGameType.Standard:
                    standard = UpdateGameTypeHighScores(standard, score);
                    break;
                case eGameType.Timed:
                    timed = UpdateGameTypeHighScores(timed, score);
                    break;
                case eGameType.StandardHardcore:
                    standardHardcore = UpdateGameTypeHighScores(standardHardcore, score);
                    break;
                case eGameType.TimedHardcore:
                    timedHardcore = UpdateGameTypeHighScores(timedHardcore, score);
                    break;
                default:
                    break;
            }
            Save();
        }
        /// <summary>
        /// Copies higher entries in place; at the first entry not above the score it shifts the
        /// rest down one slot, drops index 9 and inserts a new entry. With the defaults and 5500,
        /// indexes 0-4 (10000 to 6000) are copied, 5000 to 2000 move to indexes 6-9, 1000 drops
        /// off, and index 5 gets 5500.
        /// </summary>
        private HighScore[] UpdateGameTypeHighScores(HighScore[] highScores, int score)
        {
            HighScore[] temp = new HighScore[10];
            for (int index = 0; index < 10; ++index)
            {
                // A score equal to an entry is placed above it, whereas CheckGameTypeHighScore
                // needs a strictly higher score.
                if (highScores[index].Score > score)
                    temp[index] = highScores[index];
                else if (highScores[index].Score <= score)
                {
                    // shift the array items to the down one spot
                    for (int shift_index = 9; shift_index >= index; --shift_index)
                    {
                        // The entry at index 9 has no slot below it, so it falls off the table.
                        if ((shift_index + 1) < 10)
                            temp[shift_index + 1] = highScores[shift_index];
                    }
                    // Now put in the new score
                    HighScore new_score = new HighScore();
                    // The name comes from cGamePlay.Player at the moment of insertion.
                    new_score.Player = cGamePlay.Player;
                    new_score.Score = score;

                    temp[index] = new_score;
                    
                    // Exit the loop
                    break;
                }
            }
            // If the score is below all ten entries the loop never breaks, and temp is an
            // unchanged copy.
            return temp;
        }
        /// <summary>
        /// Shifts in place: entries from index to 8 move down one slot and the last is lost; slots
        /// index and index + 1 then hold the same object.
        /// </summary>
        private HighScore[] ShiftScores(HighScore[] highScores, int index)
        {
            for (int x = 9; x > index; --x)
            {
                if (x > 0)
                    highScores[x] = highScores[x - 1];
            }
            
            return highScores;
        }
        #endregion
    }
    /// <summary>
    /// A public type with a parameterless constructor and public get/set properties, which
    /// XmlSerializer needs to write and read each entry.
    /// </summary>
    public class HighScore
    {
        public string Player
        {
            get;
            set;
        }
        public int Score
        {
            get;
            set;
        }
    }
}
