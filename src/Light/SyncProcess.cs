/*
 * Declares the outcomes of a data sync and the delegate shapes for its start and finish
 * notifications.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using VelraRio;
using static VelraRio.MovieClip;
using VelraRio.Controls;
using Light.API;
using Light.API.Exceptions;
using Light.Shared.LocalStorage;
using static System.String;

namespace Light
{
    public enum SyncStatus
    {
        Synced,
        UpToDate,
        Error
    }

    /// <summary>
    /// Receives one outcome: Synced, UpToDate or Error; the start handler takes no arguments.
    /// </summary>
    public delegate void SyncFinishedHandler(SyncStatus status);

    public delegate void SyncStartedHandler();
}
