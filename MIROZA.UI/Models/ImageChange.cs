/*
 * Describes one image change as a new and old image pair, with both a string change type and a
 * ChangeKind, and supplies a comparer that sorts removals ahead of additions.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace MIROZA.UI.Models
{
    public class ImageChange
    {
        /// <summary>
        /// Each kind carries a Description attribute holding its display text.
        /// </summary>
        public enum ChangeKind { [Description("Feltöltés")] Added, [Description("Eltávolítás")] Removed }

        public ImageChange(Image newImage, Image oldImage, string changeType)
        {
            NewImage = newImage;
            OldImage = oldImage;
            ChangeType = changeType;
        }

        public Image NewImage { get; set; }

        public Image OldImage { get; set; }

        /// <summary>
        /// One of ImageConstants: Added, Reuploaded or Deleted.
        /// </summary>
        public string ChangeType { get; set; }

        /// <summary>
        /// Prefers the new image's name and falls back to the old one, so a deletion with no
        /// NewImage still reports a name; null when both are missing.
        /// </summary>
        public string CurrentName => NewImage?.ImageName ?? OldImage?.ImageName;

        public Image Image { get; set; }

        public ChangeKind Change { get; set; }

    }
    public class ImageChangeComparer : IComparer
    {
        public enum Direction { ASC = 1, DESC = -1 }

        public int Compare(object x, object y)
        {
            return Direction.ASC == Direction.ASC ? ImageChangeDeleteFirst(x, y) : ImageChangeDeleteFirst(y, x);
        }

        private int ImageChangeDeleteFirst(object x, object y)
        {

            // A null on either side counts as equal instead of throwing; a non-null object that is
            // not an ImageChange makes the cast below throw.
            if (x == null || y == null)
                return 0;

            ImageChange imageChangeX = (ImageChange)x;
            ImageChange imageChangeY = (ImageChange)y;

            // Removed against Added gives -1 and Added against Removed gives 1, so removals sort
            // first; two changes of the same kind tie at 0.
            if (imageChangeX.Change == ImageChange.ChangeKind.Removed && imageChangeY.Change == ImageChange.ChangeKind.Added)
            {
                return -1;
            }
            else if (imageChangeX.Change == ImageChange.ChangeKind.Added && imageChangeY.Change == ImageChange.ChangeKind.Removed)
            {
                return 1;
            }
            return 0;
        }
    }
}
