/*
 * Runs a pointing-model session. It picks points from the point list by the include and exclude
 * settings. On a worker thread it then slews the mount to each point in turn, waits the profile's
 * settle time, takes an image, plate-solves it and records the mount's reported position beside
 * the solved one. The calling thread steers the run through a pause gate and an abort flag, which
 * the worker checks before each point. After the loop every recorded pair, including ones kept
 * from earlier runs, goes to the mount in one SetAlignment call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Norvetor.ModelCreator.Core.Equipment;
using Norvetor.ModelCreator.Core.EquipmentProfiles;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.Logging;
using Norvetor.ModelCreator.Core.MountControl;
using Norvetor.ModelCreator.Core.PlateSolver;
using Norvetor.ModelCreator.Core.Points;
using Norvetor.ModelCreator.Core.Utilities;
using Norvetor.ModelCreator.Settings;

namespace Norvetor.ModelCreator.Core.ModelRun
{
    public enum ModelRunStatus
    {
        Stopped,
        Running,
        Paused
    }

    public interface IModelRunner
    {
        void StartModelRun();

        void PauseModelRun();

        void ContinueModelRun();

        void AbortModelRun();

        ModelRunStatus GetModelRunStatus();
    }

    /// <summary>
    ///     Once its setup is valid, slews to each selected point, lets the mount settle, images and solves it, and gives the mount the solved
    ///     positions as its model, a point solved again with its latest solve. A mount that another program moved ends the run; the point
    ///     in hand when a run ends early goes back to its earlier state.
    /// </summary>
    public sealed class ModelRunner(
        IEventRegistry eventRegistry,
        IModelPointManager pointManager,
        IMount mount,
        EquipmentController equipment,
        IProfileManager profileManager,
        ExternalPlateSolver solver,
        IApplicationConfiguration configuration,
        IModelRunSetupVerifier setupVerifier,
        ILogger logger) : IModelRunner
    {
        /// <summary>
        /// Set means run. PauseModelRun resets it so the worker blocks at the next point, and
        /// Start, Continue and Abort set it again.
        /// </summary>
        private readonly ManualResetEventSlim notPaused = new(true);
        /// <summary>
        /// Keyed by point, so a point solved again replaces its entry. It outlives a run unless
        /// ClearExistingAlignment empties it. Each value pairs the mount's reported az/el with the
        /// solved az/el.
        /// </summary>
        private readonly Dictionary<ModelPoint, (double Az, double El, double SolvedAz, double SolvedEl)> solvedPoints = new();
        /// <summary>
        /// Written from the caller's thread and read by the worker.
        /// </summary>
        private volatile bool aborted;
        /// <summary>
        /// The last position the run slewed to; null at run start, so the first slew-off check
        /// passes.
        /// </summary>
        private (double Az, double El)? target;
        /// <summary>
        /// The point marked Next and the state it had before, held until its outcome is recorded.
        /// </summary>
        private (ModelPoint Point, ModelPointState EarlierState)? pointInHand;
        private volatile ModelRunStatus status;

        /// <summary>
        /// A point passes when its type is included and it is not an already solved point while
        /// ExcludeSuccessfulPoints is on. IncludeBasePoints covers base points and
        /// IncludeRefinementPoints every other type. Example: a refinement point in SolveSuccessful
        /// is dropped with exclusion on and kept with it off.
        /// </summary>
        public static IEnumerable<ModelPoint> SelectPoints(IEnumerable<ModelPoint> points) =>
            points.Where(p => (p.PointType == ModelPointType.BasePoint ? AppSettings.IncludeBasePoints : AppSettings.IncludeRefinementPoints)
                              && !(AppSettings.ExcludeSuccessfulPoints && p.PointState == ModelPointState.SolveSuccessful));

        public void StartModelRun()
        {
            // Ignored unless the run is stopped and the verifier finds no problem.
            if (status != ModelRunStatus.Stopped || !setupVerifier.IsRunSetupValid())
            {
                return;
            }

            aborted = false;
            notPaused.Set();
            // Status changes before the worker starts, so a second call returns at once.
            SetStatus(ModelRunStatus.Running, EventMessages.Running);
            Task.Run(Run);
        }

        /// <summary>
        /// Takes effect between points: the point in progress still finishes.
        /// </summary>
        public void PauseModelRun()
        {
            if (status == ModelRunStatus.Running)
            {
                notPaused.Reset();
                SetStatus(ModelRunStatus.Paused, EventMessages.Paused);
            }
        }

        public void ContinueModelRun()
        {
            if (status == ModelRunStatus.Paused)
            {
                SetStatus(ModelRunStatus.Running, EventMessages.Continued);
                notPaused.Set();
            }
        }

        public void AbortModelRun()
        {
            // The flag is only checked before each point. Setting the gate wakes a paused worker
            // so it sees the flag. Status is left to Run, which ends Stopped.
            aborted = true;
            notPaused.Set();
        }

        public ModelRunStatus GetModelRunStatus() => status;

        private void Run()
        {
            try
            {
                var profile = profileManager.ActiveProfile;
                // The selection is copied, so list changes during the run do not affect the loop.
                var points = SelectPoints(pointManager.PointList.ToList()).ToList();
                target = null;
                if (AppSettings.ClearExistingAlignment)
                {
                    mount.ClearAlignment();
                    solvedPoints.Clear();
                }

                foreach (var point in points)
                {
                    notPaused.Wait();
                    if (aborted)
                    {
                        logger.LogNotice("Model run aborted", LogCategory.ModelRun);
                        break;
                    }

                    // The number is the point's 1-based place in the full list, not in the
                    // selection.
                    if (!RunPoint(profile, point, pointManager.PointList.IndexOf(point) + 1))
                    {
                        break;
                    }
                }

                // Reached whether the loop ended normally, by abort or by a slew-off, and sends
                // every stored pair. It is skipped when no pairs exist or an exception left the
                // try.
                if (solvedPoints.Count > 0)
                {
                    mount.SetAlignment(solvedPoints.Values);
                }
            }
            catch (Exception e)
            {
                logger.LogException(e, LogCategory.ModelRun);
                // The status still becomes Stopped below, so Failed is followed by Completed.
                eventRegistry.CreateEvent(new ModelRunEvent(EventMessages.Failed));
            }

            // When a run ends while a point is marked Next, that point goes back to its earlier
            // state.
            if (pointInHand is { } unfinished)
            {
                pointManager.SetPointState(unfinished.Point, unfinished.EarlierState);
                pointInHand = null;
            }

            SetStatus(ModelRunStatus.Stopped, EventMessages.Completed);
        }

        private bool RunPoint(IProfile profile, ModelPoint point, int number)
        {
            // Checked against the previous point's target before any state changes, so a mount
            // moved between points ends the run with nothing to restore.
            if (IsSlewedOff())
            {
                return false;
            }

            pointInHand = (point, point.PointState);
            pointManager.SetPointState(point, ModelPointState.Next);
            mount.SlewToAltAz(point.PointAz, point.PointEl);
            // Set after the slew call, so the check after settling compares against this point.
            target = (point.PointAz, point.PointEl);
            Thread.Sleep(TimeSpan.FromSeconds(profile.SettleTime));
            // Catches a move made while the mount was settling. pointInHand is set, so Run
            // restores the point.
            if (IsSlewedOff())
            {
                return false;
            }

            // Point 3 becomes point3_ plus the time to the millisecond, saved in the image folder.
            var image = Path.Combine(configuration.GetImageFolderPath(), $"point{number}_{DateTime.Now:HHmmssfff}.fits");
            equipment.Camera.TakeImage(profile.ExposureTime, image);
            // The mount's position is read after the exposure. It is passed to the solver and
            // stored with the solved position.
            var (az, el) = (mount.Az, mount.El);
            if (solver.TrySolve(profile, image, az, el, out var solvedAz, out var solvedEl))
            {
                solvedPoints[point] = (az, el, solvedAz, solvedEl);
                pointManager.SetPointState(point, ModelPointState.SolveSuccessful);
                logger.LogInfo($"Point {number} solved", LogCategory.ModelRun);
            }
            else
            {
                pointManager.SetPointState(point, ModelPointState.SolveFailed);
                logger.LogError($"Point {number} could not be solved", LogCategory.ModelRun);
            }

            pointInHand = null;
            return true;
        }

        /// <summary>
        ///     True when the mount is no longer where the run sent it: another program moved it.
        /// </summary>
        private bool IsSlewedOff()
        {
            // Adding 540 and taking the remainder before subtracting 180 wraps the azimuth
            // difference into -180 to 180. Mount 359.95 and target 0.02 give (359.93 + 540) % 360
            // - 180 = -0.07, within the 0.1 degree tolerance. Both axes must be within 0.1 for the
            // mount to count as in place.
            if (target is not { } sent || Math.Abs((mount.Az - sent.Az + 540) % 360 - 180) < 0.1 && Math.Abs(mount.El - sent.El) < 0.1)
            {
                return false;
            }

            logger.LogError("Pointing mount slewed off program - resetting state machine to idle state.", LogCategory.ModelRun);
            return true;
        }

        /// <summary>
        /// Logs Model run plus the message, for example Model run paused, and raises the message as
        /// a ModelRunEvent.
        /// </summary>
        private void SetStatus(ModelRunStatus newStatus, string message)
        {
            status = newStatus;
            logger.LogNotice($"Model run {message}", LogCategory.ModelRun);
            eventRegistry.CreateEvent(new ModelRunEvent(message));
        }
    }

    public interface IModelRunSetupVerifier
    {
        bool IsRunSetupValid();
    }

    /// <summary>
    ///     Logs each problem that stops a model run.
    /// </summary>
    public sealed class ModelRunSetupVerifier(
        IProfileManager profileManager,
        IModelPointManager pointManager,
        EquipmentController equipment,
        Core.SupportedSoftware.ISoftwareRegistry softwareRegistry,
        ILogger logger) : IModelRunSetupVerifier
    {
        /// <summary>
        /// Collects every problem before logging, so all are reported at once, and returns true
        /// only when none was found. The solver check is skipped without a profile. A solver counts
        /// as installed when the software registry returns details for its utility.
        /// </summary>
        public bool IsRunSetupValid()
        {
            var profile = profileManager.ActiveProfile;
            var problems = new List<string>();
            if (profile == null) problems.Add("There is no active profile");
            if (!ModelRunner.SelectPoints(pointManager.PointList).Any()) problems.Add("No model points are selected for the run");
            if (!equipment.IsConnected(EquipmentKind.Mount)) problems.Add("The mount is not connected");
            if (!equipment.IsConnected(EquipmentKind.Camera)) problems.Add("The camera is not connected");
            if (profile != null && softwareRegistry.GetUtilityDetails(ExternalPlateSolver.GetUtility(profile.PlateSolver)) == null)
                problems.Add($"The plate solver {profile.PlateSolver} is not installed");
            problems.ForEach(p => logger.LogError(p, LogCategory.ModelRun));
            return problems.Count == 0;
        }
    }
}
