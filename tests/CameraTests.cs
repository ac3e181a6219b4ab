/*
 * Tests the camera calls: the preview window and its position, still capture to files, the capture
 * settings, feature and resolution values, and the start, halt and terminate steps of the graph.
 * EnableCamera gates preview, capture and the graph. Camera state carries over between tests, so
 * most tests switch the camera on first. Shot builds the still capture state, which names where a
 * picture is written, in a pictures folder below TestDevice.Folder.
 */
using System;
using System.IO;
using Xunit;

namespace Talvavel.SystemAPI.Tests
{
    public class CameraTests
    {
        private static Member.PicState Shot(string fileName, int format = 0)
        {
            string folder = Path.Combine(TestDevice.Folder, "pictures");
            Directory.CreateDirectory(folder);
            // PathSize and FileSize are the character counts of the two strings, for example 9 for
            // shot1.jpg. Format 0 is accepted and 1 is refused, as
            // BmpFormatIsRefusedAndTheStateStays checks.
            return new Member.PicState { AutoExposure = 1, AutoWhiteBalance = 0, ImageFormat = format, lpPathName = folder, PathSize = folder.Length, lpFileName = fileName, FileSize = fileName.Length };
        }

        [Fact]
        public void PreviewIsShownAndPlaced()
        {
            int x = 0, y = 0;
            Assert.Equal(1, Member.EnableCamera(IntPtr.Zero, 1));
            Assert.Equal(1, Member.EnablePreviewWindow(1));
            // SetPreviewLocation's result is not checked; only the position read back is.
            Member.SetPreviewLocation(10, 20);
            Assert.Equal(1, Member.GetPreviewLocation(ref x, ref y));
            Assert.Equal((10, 20), (x, y));
            Member.SetPreviewLocation(0, 240);
            Assert.Equal(1, Member.GetPreviewLocation(ref x, ref y));
            Assert.Equal((0, 240), (x, y));
            Assert.Equal(1, Member.EnablePreviewWindow(0));
        }

        [Fact]
        public void PreviewCaptureAndGraphNeedTheCamera()
        {
            Member.PicState state = Shot("never.jpg");
            // The state is set before the camera goes off, so the failures below come from the
            // disabled camera and not from a missing state.
            Assert.Equal(1, Member.SetStillCaptureState(ref state));
            Assert.Equal(1, Member.EnableCamera(IntPtr.Zero, 0));
            Assert.Equal(0, Member.EnablePreviewWindow(1));
            Assert.Equal(TestDevice.ALLERROR, Member.GetErrorCode());
            Assert.Equal(0, Member.StartStillCapture(0));
            Assert.Equal(TestDevice.ALLERROR, Member.GetErrorCode());
            Assert.Equal(0, Member.StartGraph());
            Assert.Equal(TestDevice.ALLERROR, Member.GetErrorCode());
            // No picture exists afterwards, so the failed capture wrote nothing.
            Assert.False(File.Exists(Path.Combine(state.lpPathName, "never.jpg")));
        }

        [Fact]
        public void StillCaptureWritesAPictureWhereTheStateSays()
        {
            Member.PicState got = new Member.PicState();
            Assert.Equal(1, Member.EnableCamera(IntPtr.Zero, 1));
            foreach (string name in new[] { "shot1.jpg", "shot2.jpg" })
            {
                Member.PicState state = Shot(name);
                Assert.Equal(1, Member.SetStillCaptureState(ref state));
                Assert.Equal(1, Member.GetStillCaptureState(ref got));
                // The state reads back field for field as it was set, strings included.
                Assert.Equal(state, got);
                Assert.Equal(1, Member.StartStillCapture(2));
                byte[] picture = File.ReadAllBytes(Path.Combine(state.lpPathName, name));
                // Only the first two and last two bytes are checked, taken with range operators
                // from the file at the path the state named.
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, picture[..2]);
                Assert.Equal(new byte[] { 0xFF, 0xD9 }, picture[^2..]);
            }
        }

        [Fact]
        public void BmpFormatIsRefusedAndTheStateStays()
        {
            Member.PicState state = Shot("kept.jpg"), got = new Member.PicState();
            Assert.Equal(1, Member.SetStillCaptureState(ref state));
            Member.PicState bmp = Shot("picture.bmp", 1);
            // Format 1 is refused with ERROR_PARAMETER, and the state set before it stays in
            // place.
            Assert.Equal(0, Member.SetStillCaptureState(ref bmp));
            Assert.Equal(TestDevice.ERROR_PARAMETER, Member.GetErrorCode());
            Assert.Equal(1, Member.GetStillCaptureState(ref got));
            Assert.Equal("kept.jpg", got.lpFileName);
        }

        [Fact]
        public void FeatureAndResolutionAreKept()
        {
            int value = -1;
            Assert.Equal(1, Member.SetFeature(1));
            Assert.Equal(1, Member.GetFeature(ref value));
            Assert.Equal(1, value);
            Assert.Equal(1, Member.SetFeature(3));
            Assert.Equal(1, Member.GetFeature(ref value));
            Assert.Equal(3, value);
            Assert.Equal(1, Member.SetCameraResolution(4));
            Assert.Equal(1, Member.GetCameraResolution(ref value));
            Assert.Equal(4, value);
            Assert.Equal(1, Member.SetCameraResolution(0));
            Assert.Equal(1, Member.GetCameraResolution(ref value));
            Assert.Equal(0, value);
        }

        [Fact]
        public void ResolutionFiveIsRefused()
        {
            int value = -1;
            // Sets 2 first so the check below does not depend on what an earlier test left; after
            // the refused 5, the value is still 2.
            Assert.Equal(1, Member.SetCameraResolution(2));
            Assert.Equal(0, Member.SetCameraResolution(5));
            Assert.Equal(TestDevice.ERROR_PARAMETER, Member.GetErrorCode());
            Assert.Equal(1, Member.GetCameraResolution(ref value));
            Assert.Equal(2, value);
        }

        [Fact]
        public void GraphRunsHaltsAndIsTornDown()
        {
            Assert.Equal(1, Member.EnableCamera(IntPtr.Zero, 1));
            Assert.Equal(1, Member.StartGraph());
            // After HaltGraph, StartGraph can run the graph again.
            Assert.Equal(1, Member.HaltGraph());
            Assert.Equal(1, Member.StartGraph());
            Assert.Equal(1, Member.TerminateGraph());
        }

        [Fact]
        public void GraphCallsOutOfOrderFail()
        {
            Assert.Equal(1, Member.EnableCamera(IntPtr.Zero, 1));
            Assert.Equal(1, Member.StartGraph());
            // Each step out of order fails with ALLERROR: starting a running graph, halting a
            // halted one and terminating twice.
            Assert.Equal(0, Member.StartGraph());
            Assert.Equal(TestDevice.ALLERROR, Member.GetErrorCode());
            Assert.Equal(1, Member.HaltGraph());
            Assert.Equal(0, Member.HaltGraph());
            Assert.Equal(TestDevice.ALLERROR, Member.GetErrorCode());
            Assert.Equal(1, Member.TerminateGraph());
            Assert.Equal(0, Member.TerminateGraph());
            Assert.Equal(TestDevice.ALLERROR, Member.GetErrorCode());
            // After TerminateGraph, HaltGraph fails as well.
            Assert.Equal(0, Member.HaltGraph());
        }
    }
}
