/*
 * Holds one DateTime. The setter stores the value as given, without converting its Kind.
 */
using System;

#nullable disable

internal sealed class UpdateTimestamp
{
  private DateTime lastUpdatedUtc;

  public DateTime LastUpdatedUtc
  {
    get => this.lastUpdatedUtc;
    set => this.lastUpdatedUtc = value;
  }
}
