/*
 * Wraps one OpenGL 2D texture name, reached through AppHost.GetClock(), together with the pixel
 * size last uploaded. Upload creates the texture name on first use and reuses it afterwards, Bind
 * and Unbind bracket drawing, and Dispose deletes the name. A textureId of -1 means no texture
 * exists. The raw-byte Upload always uses nearest filtering without mipmaps, while the SKBitmap
 * Upload picks linear or mipmapped filtering from UseMipmaps.
 */
using System;
using SkiaSharp;

/// <summary>
/// Represents an OpenGL 2D texture.
/// </summary>
public class BitmapTexture : IDisposable
{
    private int _width = 0;
    private int _height = 0;
    /// <summary>
    /// -1 is the no-texture sentinel, tested by HasTexture, Bind, Dispose and both Upload
    /// overloads.
    /// </summary>
    protected int textureId = -1;
    private bool useMipMaps = true;
    public BitmapTexture()
    {
        SetUseMipmaps(true);
    }

    public BitmapTexture(SKBitmap loadImage)
    {
        SetUseMipmaps(true);
        Upload(loadImage);
    }

    protected bool UseMipmaps()
    {
        return this.useMipMaps;
    }

    protected void SetUseMipmaps(bool newuseMipMaps)
    {
        useMipMaps = newuseMipMaps;
    }

    public int Width()
    {
        return this._width;
    }

    public void SetWidth(int p_width)
    {
        this._width = p_width;
    }

    public int Height()
    {
        return this._height;
    }

    public void SetHeight(int p_height)
    {
        this._height = p_height;
    }

    /// <summary>
    /// Deletes the texture.
    /// </summary>
    public void Dispose()
    {
        if (textureId != -1)
        {
            AppHost.GetClock().DeleteTexture(textureId);
            // Resetting the id to -1 makes a second Dispose do nothing and lets a later Upload
            // generate a fresh texture name.
            textureId = -1;
        }
    }

    /// <summary>
    /// Returns whether or not a texture has been defined.
    /// </summary>
    /// <returns>Whether or not a texture has been defined.</returns>
    public bool HasTexture()
    {
        return !(this.textureId == -1);
    }

    /// <summary>
    /// Expects pixelArray in BGRA byte order, four bytes per pixel, with rows of p_iWidth pixels;
    /// the texture is stored as RGBA with no mipmaps.
    /// </summary>
    public void Upload(byte[] pixelArray, int p_iWidth, int p_iHeight)
    {
        //create the texture if it does not exist yet
        if (textureId == -1)
        {
            textureId = AppHost.GetClock().GenTexture();
        }
        //bind the texture
        AppHost.GetClock().BindTexture(TextureTarget.Texture2D, textureId);
        SetHeight(p_iHeight);
        SetWidth(p_iWidth);

        // Nearest filtering on both axes means texels are not blended when the texture is scaled;
        // this overload builds no mipmaps.
        AppHost.GetClock().TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, 9728 /*GL_NEAREST*/ );
        AppHost.GetClock().TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, 9728 /*GL_NEAREST*/ );

        AppHost.GetClock().TexImage2D<byte>(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, p_iWidth, p_iHeight, 0, PixelFormat.Bgra, PixelType.UnsignedByte, pixelArray);

        //unbind the texture
        AppHost.GetClock().BindTexture(TextureTarget.Texture2D, 0);
    }

    public void Upload(SKBitmap loadImage)
    {
        //create the texture if it does not exist yet
        if (textureId == -1)
        {
            textureId = AppHost.GetClock().GenTexture();
        }
        SetHeight(loadImage.Height);
        SetWidth(loadImage.Width);

        //bind the texture
        AppHost.GetClock().BindTexture(TextureTarget.Texture2D, textureId);

        //set parameters for the texture
        if (UseMipmaps())
        {
            AppHost.GetClock().TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, 9987 /*GL_LINEAR_MIPMAP_LINEAR*/ );
            AppHost.GetClock().TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, 9729 /*GL_LINEAR*/ );
        }
        else
        {
            AppHost.GetClock().TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, 9729 /*GL_LINEAR*/ );
            AppHost.GetClock().TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, 9729 /*GL_LINEAR*/ );
        }

        // OpenGL reads the first row of texture data as the bottom row, so the bitmap is flipped
        // before its bytes are read.
        DrawingHelpers.FlipVertical(loadImage);

        byte[] pixelArray = DrawingHelpers.GetPixelBytes(loadImage, false);
        // Bgra is the default, so colour types other than Bgra8888, Rgba8888 and Gray8 are
        // uploaded as if they were BGRA.
        PixelFormat colorMode = PixelFormat.Bgra;
        if (loadImage.Info.ColorType == SKColorType.Bgra8888)
        {
            colorMode = PixelFormat.Bgra;
        }
        else if (loadImage.Info.ColorType == SKColorType.Rgba8888)
        {
            colorMode = PixelFormat.Rgba;
        }
        else if (loadImage.Info.ColorType == SKColorType.Gray8)
        {
            colorMode = PixelFormat.Luminance;
        }

        AppHost.GetClock().TexImage2D<byte>(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, loadImage.Width, loadImage.Height, 0, colorMode, PixelType.UnsignedByte, pixelArray);


        // The GL_LINEAR_MIPMAP_LINEAR filter set above samples mipmap levels, so this call has to
        // follow TexImage2D; without those levels the texture would not be complete for that
        // filter.
        if (UseMipmaps())
        {
            AppHost.GetClock().GenerateMipmap(MipmapTarget.Texture2D);
        }

        //unbind the texture
        AppHost.GetClock().BindTexture(TextureTarget.Texture2D, 0);
    }

    /// <summary>
    /// Does nothing when no texture exists; otherwise true turns on standard alpha blending (source
    /// alpha, one minus source alpha) and false turns blending off, and then the texture is bound.
    /// </summary>
    public void Bind(bool p_iBindBeforeRenderAndUnBindAfter)
    {
        //if a texture already exists
        if (this.textureId != -1)
        {
            if (p_iBindBeforeRenderAndUnBindAfter)
            {
                AppHost.GetClock().Enable(Capability.Blend);
                AppHost.GetClock().BlendFunc(BlendingFactor.SrcAlpha, BlendingFactor.OneMinusSrcAlpha);
            }
            else
            {
                AppHost.GetClock().Disable(Capability.Blend);
            }

            //bind the texture
            AppHost.GetClock().BindTexture(TextureTarget.Texture2D,
            this.textureId);
        }
    }

    public void Unbind()
    {
        AppHost.GetClock().BindTexture(TextureTarget.Texture2D, 0);
        // Blending is always switched off, whatever Bind chose.
        AppHost.GetClock().Disable(Capability.Blend);
    }
}
