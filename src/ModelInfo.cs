/*
 * Plain data record for a model's metadata, read and written with System.Text.Json. It holds ids,
 * names, source and file URIs, measured volume, surface and support ratio, and a list of
 * AuditRecord modifications. Each property only stores and returns its backing field, with no
 * checks.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Collections.Generic;

sealed class ModelInfo
{
    private string idValue;

    private string versionValue;

    private string nameValue;

    private string sourceUriValue;

    private float volumeValue;

    private float surfaceValue;

    private float supportRatioValue;

    private string modelUriValue;

    private string supportsUriValue;

    private List<AuditRecord> modificationList;

    private Dictionary<string, JsonElement> extensionData;

    /// <summary>
    /// On read, any JSON member with no matching property is collected here, and on write it is
    /// written back, so unknown fields survive a round trip.
    /// </summary>
    [JsonExtensionData]
    public Dictionary<string, JsonElement> extensionProperties
    {
        get
        {
            return this.extensionData;
        }
        set
        {
            this.extensionData = value;
        }
    }

    /// <summary>
    /// System.Text.Json skips public fields unless its options include fields, so by default this
    /// path stays out of the JSON.
    /// </summary>
    [NonSerialized]
    public string localPath;

    public string id
    {
        get
        {
            return this.idValue;
        }
        set
        {
            this.idValue = value;
        }
    }

    public string version
    {
        get
        {
            return this.versionValue;
        }
        set
        {
            this.versionValue = value;
        }
    }

    public string name
    {
        get
        {
            return this.nameValue;
        }
        set
        {
            this.nameValue = value;
        }
    }

    public string sourceUri
    {
        get
        {
            return this.sourceUriValue;
        }
        set
        {
            this.sourceUriValue = value;
        }
    }

    public float volume_mm3
    {
        get
        {
            return this.volumeValue;
        }
        set
        {
            this.volumeValue = value;
        }
    }

    public float surface_mm2
    {
        get
        {
            return this.surfaceValue;
        }
        set
        {
            this.surfaceValue = value;
        }
    }

    public float supportRatio
    {
        get
        {
            return this.supportRatioValue;
        }
        set
        {
            this.supportRatioValue = value;
        }
    }

    public string modelUri
    {
        get
        {
            return this.modelUriValue;
        }
        set
        {
            this.modelUriValue = value;
        }
    }

    public string supportsUri
    {
        get
        {
            return this.supportsUriValue;
        }
        set
        {
            this.supportsUriValue = value;
        }
    }

    /// <summary>
    /// Stays null when the JSON has no modifications member, since nothing here creates the list.
    /// </summary>
    public List<AuditRecord> modifications
    {
        get
        {
            return this.modificationList;
        }
        set
        {
            this.modificationList = value;
        }
    }
}
