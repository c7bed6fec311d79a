/*
 * Describes one resource load request and the callback signature it completes through. The URL,
 * WWWEnum kind and category are given at construction, and the kind has no setter afterwards.
 * Every option flag starts false and Callback, ManageTag, Param and Form start null, except
 * IsChangeCategory, which starts true. Callers set the options through the properties before the
 * request is queued.
 */
using UnityEngine;

namespace ZalvaNo
{
    /// <summary>
    /// Signature a finished load reports through: the loaded result first, then an extra
    /// caller-supplied object.
    /// </summary>
    public delegate void LoadCallback( object retval, object param );

    public class LoadInfo
    {
        private string url;
        private WWWEnum type;
        private int category;

        public LoadInfo( string url, WWWEnum type, int category )
        {
            this.url = url;
            this.type = type;
            this.category = category;

            Callback = null;
            ManageTag = null;
            DontDestroy = false;
            IsSaveFile = false;
            Param = null;
            NeedDecode = false;
            Form = null;
            // The only option on by default, so callers must clear it explicitly to turn it off.
            IsChangeCategory = true;
            ClearStillCallback = false;
            ForceLoadOriginURL = false;
            DownloadNow = false;
            AssetBundleFromLocalFile = false;
            InsertQueue = false;
        }

        public string Url
        {
            get { return this.url; }
            set { this.url = value; }
        }

        public WWWEnum Type
        {
            get { return this.type; }
        }

        public int Category
        {
            get { return this.category; }
            set { this.category = value; }
        }

        public LoadCallback Callback { get; set; }
        public string ManageTag { get; set; }
        public bool DontDestroy { get; set; }
        public bool IsSaveFile { get; set; }
        public object Param { get; set; }
        public bool NeedDecode { get; set; }
        public WWWForm Form { get; set; }
        public bool IsChangeCategory { get; set; }
        public bool ClearStillCallback { get; set; }
        public bool ForceLoadOriginURL { get; set; }
        public bool DownloadNow { get; set; }
        public bool AssetBundleFromLocalFile { get; set; }
        public bool InsertQueue { get; set; }
    }
}
