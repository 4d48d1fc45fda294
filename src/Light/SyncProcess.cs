/*
 * Declares the outcomes of a data sync and the delegate shapes for its start and finish
 * notifications.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using VelraRio;
using static VelraRio.MovieClip;
using static VelraRio.GeneratorButton;
using static VelraRio.MouseKeyboardController;
using Light.Shared.Providers;
using Light.Project.UI;
using Light.Project.Global;
using VelraRio.Controls;
using Light.Shared.Helpers;
using Light.API;
using Light.Shared.System;
using Light.API.Exceptions;
using Light.Shared.LocalStorage;
using static System.String;
using Light.Shared.Analytics;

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
