/*
 * A record of one failed upload step: the kind of change, when it happened, the images involved
 * and the error details.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;

namespace MIROZA.UI.Models
{
    public class UploadError
    {
        /// <summary>
        /// StringEnumConverter writes the kind to JSON by name, such as "Removed", instead of as a
        /// number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public ImageChange.ChangeKind ChangeType { get; set; }
        public DateTime Timestamp { get; set; }
        /// <summary>
        /// The change that failed: Added, Reuploaded or Deleted.
        /// </summary>
        public string Type { get; set; }
        public string ErrorMessage { get; set; }
        public IList<Image> Images { get; set; }
        public Exception Exception { get; set; }
        public string Description { get; set; }

    }
}
