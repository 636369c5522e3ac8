/*
 * Keeps the unlock flag for each gallery background index, persisted to a file under
 * Application.persistentDataPath. The lazily created single instance loads from that file when it
 * is constructed and again on every GetData call. CheckBgForUnlock writes the whole table back
 * whenever a listed index is unlocked.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class GalleryData {

    private const string _path = "/gallery_stat.txt";
    private Dictionary<int, bool> _galleryData = new Dictionary<int, bool>();

    private GalleryData() {
        Init();
    }

    /// <summary>
    /// A saved file replaces the table. With no file, a locked default set is created, but only if
    /// the table is still empty, so any entries already in memory are kept.
    /// </summary>
    private void Init() {
        object obj = GlobalHelper.Instance.ReadData(Application.persistentDataPath + _path);
        if (obj == null)
        {
            if (_galleryData.Count == 0) {
                // Together with the twelve keys below, this makes 15 entries, one for each Gallery
                // slot.
                for (int i = 22; i < 25; i++) {
                    _galleryData.Add(i, false);
                }
                // The order these keys enumerate in decides which gallery slot each picture fills.
                _galleryData.Add(29, false);
                _galleryData.Add(25, false);
                _galleryData.Add(33, false);
                _galleryData.Add(30, false);
                _galleryData.Add(26, false);
                _galleryData.Add(34, false);
                _galleryData.Add(31, false);
                _galleryData.Add(27, false);
                _galleryData.Add(35, false);
                _galleryData.Add(32, false);
                _galleryData.Add(28, false);
                _galleryData.Add(36, false);
            }
        }
        else {
            _galleryData = (Dictionary<int, bool>)obj;
        }
        
    }

    /// <summary>
    /// Indices that are not in the table are ignored and nothing is saved for them.
    /// </summary>
    public void CheckBgForUnlock(int bgIdx)
    {
        if (_galleryData.ContainsKey(bgIdx))
        {
            _galleryData[bgIdx] = true;
            GlobalHelper.Instance.SaveData(_galleryData, Application.persistentDataPath + _path);
        }
    }

    public Dictionary<int, bool> GetData() {
        // Reloads from disk, so callers see what was last saved.
        Init();
        return _galleryData;
    }

    private class Nested {
        /// <summary>
        /// The explicit static constructor makes the instance be created on first access to
        /// Instance.
        /// </summary>
        static Nested() { }
        internal static readonly GalleryData instance = new GalleryData();
    }

    public static GalleryData Instance {
        get {
            return Nested.instance;
        }
    }
}
