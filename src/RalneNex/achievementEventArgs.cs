/*
 * Carries the text, link and image of a gained achievement to handlers of the manager's
 * achievementGain event; the manager passes a null image.
 */
using System;
using UnityEngine;

namespace RalneNex
{
    public class achievementEventArgs : EventArgs
    {

        public string achievementText
		{
			get;
			set;
        }

        public string achievementURL
		{
			get;
			set;
        }

        public Sprite achievementImage
		{
			get;
			set;
        }

        public achievementEventArgs(string aText, string aURL, Sprite aImage)
        {
            achievementText = aText;
            achievementURL = aURL;
            achievementImage = aImage;
        }
    }
}
