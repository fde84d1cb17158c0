/*
 * Base type for settings attached to an object. It has no properties, so Attach writes only a zero
 * Int16 property count and Detach reads and discards one Int16, keeping the two symmetric. Its
 * virtual members give neutral defaults: empty labels, a cached thumbnail, and a Render that draws
 * nothing.
 */
using MiteZa.io;
using SkiaSharp;
using System;
using System.Collections.Generic;

namespace MiteZa.objects
{
    [Serializable]
    [ModelType(FTypes.FAttachedObjectSettings)]
    public class FAttachedObjectSettings : IPropertyHost
    {
        public short PropertyCount { get { return 0; } }

        public void Attach(ISettingSetter bw)
        {
            SerializationHelper.WriteInt16(bw, this.PropertyCount);
        }

        public void Detach(ISettingsReader br)
        {
            SerializationHelper.ReadInt16(br);
        }

        /// <summary>
        /// Returns a new base instance with no state; a subclass that does not override it gets a
        /// plain FAttachedObjectSettings back.
        /// </summary>
        public virtual FAttachedObjectSettings CreateInstance()
        {
            return new FAttachedObjectSettings();
        }

        public virtual SKBitmap GetThumbnail()
        {
            return BitmapCache.GetCachedBitmap124();
        }

        public virtual string GetTypeLabel()
        {
            return "";
        }

        public virtual string GetCategory()
        {
            return "";
        }
        public virtual string GetDescription()
        {
            return "";
        }

        public virtual string GetValueString()
        {
            return "";
        }

        public virtual void Render(int width, int height, SKCanvas skglRender, Dictionary<string, PositionSettings> renderAttributes)
        {
        }
    }
}
