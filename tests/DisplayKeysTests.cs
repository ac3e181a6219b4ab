/*
 * Tests the display and input settings the library keeps: backlight control and its levels, the
 * touch panel lock, keypad sensitivity, per-key lock, mode and code, the keylight, button
 * assignments, the headset state, the vibrator and the LED. Most tests set a value, read it back,
 * then set a different value, so a stored constant could not pass. Values outside a setting's
 * range are refused with ERROR_PARAMETER, and where the test reads back, the earlier value stays.
 * Key settings take a mask built from KEY_ constants, and a set reaches every key in the mask.
 */
using Xunit;

namespace Talvavel.SystemAPI.Tests
{
    public class DisplayKeysTests
    {
        [Fact]
        public void BacklightSettingsAreKept()
        {
            // Every field differs between the first and the second set, so a field that was not
            // stored would fail the struct comparison.
            Member.BklCtl set = new Member.BklCtl { batttimeout = 30, lightlevel = 4, actimeout = 120, aclightlevel = 9, backlightontap = 1, acbacklightontap = 0, usebattery = 1, useext = 0 };
            Member.BklCtl got = new Member.BklCtl();
            Assert.Equal(1, Member.SetBacklightCTL(set));
            Assert.Equal(1, Member.GetBacklightCTL(ref got));
            Assert.Equal(set, got);
            set = new Member.BklCtl { batttimeout = 60, lightlevel = 7, actimeout = 0, aclightlevel = 2, backlightontap = 0, acbacklightontap = 1, usebattery = 0, useext = 1 };
            Assert.Equal(1, Member.SetBacklightCTL(set));
            Assert.Equal(1, Member.GetBacklightCTL(ref got));
            Assert.Equal(set, got);
        }

        [Fact]
        public void BacklightLevelsOfBatteryAndAcAreKeptApart()
        {
            byte level = 0;
            Member.BklCtl ctl = new Member.BklCtl();
            // Level 0 goes to lightlevel and level 1 to aclightlevel, the same fields
            // SetBacklightCTL writes.
            Assert.Equal(1, Member.SetBacklightLV(0, 3));
            Assert.Equal(1, Member.SetBacklightLV(1, 8));
            Assert.Equal(1, Member.GetBacklightLV(0, ref level));
            Assert.Equal(3, level);
            Assert.Equal(1, Member.GetBacklightLV(1, ref level));
            Assert.Equal(8, level);
            Assert.Equal(1, Member.GetBacklightCTL(ref ctl));
            Assert.Equal(3u, ctl.lightlevel);
            Assert.Equal(8u, ctl.aclightlevel);
        }

        [Theory]
        [InlineData("Max", 10)]
        [InlineData("Min", 1)]
        [InlineData("Default", 5)]
        public void BacklightPresetsSetBothLevels(string preset, int expected)
        {
            Member.BklCtl ctl = new Member.BklCtl();
            // Both levels start at 6 and 7, values no preset uses, so each preset visibly changes
            // both: Max gives 10, Min gives 1 and Default gives 5.
            Assert.Equal(1, Member.SetBacklightLV(0, 6));
            Assert.Equal(1, Member.SetBacklightLV(1, 7));
            int result = preset == "Max" ? Member.SetBacklightMax() : preset == "Min" ? Member.SetBacklightMin() : Member.SetBacklightDefault();
            Assert.Equal(1, result);
            Assert.Equal(1, Member.GetBacklightCTL(ref ctl));
            Assert.Equal((uint)expected, ctl.lightlevel);
            Assert.Equal((uint)expected, ctl.aclightlevel);
        }

        [Fact]
        public void TouchPanelLockIsSetAndRead()
        {
            // Starts at 9, outside 0 and 1, so the read must write the byte for the checks to
            // pass. The keylight and vibrator tests use the same trick.
            byte state = 9;
            Assert.Equal(1, Member.SetTchLock(1));
            Assert.Equal(1, Member.GetTchLock(ref state));
            Assert.Equal(1, state);
            Assert.Equal(1, Member.SetTchLock(0));
            Assert.Equal(1, Member.GetTchLock(ref state));
            Assert.Equal(0, state);
            // Only 0 and 1 are taken; 2 is refused.
            Assert.Equal(0, Member.SetTchLock(2));
            Assert.Equal(TestDevice.ERROR_PARAMETER, Member.GetErrorCode());
        }

        [Fact]
        public void KeypadSensitivityIsSetAndReadWithinZeroToSeven()
        {
            uint value = 0;
            Assert.Equal(1, Member.SetKeyPadSensitivity(7));
            Assert.Equal(1, Member.GetKeyPadSensitivity(ref value));
            Assert.Equal(7u, value);
            Assert.Equal(1, Member.SetKeyPadSensitivity(2));
            // 8 is one past the range and is refused, which leaves 2 in place.
            Assert.Equal(0, Member.SetKeyPadSensitivity(8));
            Assert.Equal(TestDevice.ERROR_PARAMETER, Member.GetErrorCode());
            Assert.Equal(1, Member.GetKeyPadSensitivity(ref value));
            Assert.Equal(2u, value);
        }

        [Fact]
        public void KeyLockIsSetAndRead()
        {
            uint state = 0;
            // The full value 0xFF reads back unchanged, and so does 0.
            Assert.Equal(1, Member.SetKeypadLock(Member.KEY_SCAN, 0xFF));
            Assert.Equal(1, Member.GetKeypadLock(Member.KEY_SCAN, ref state));
            Assert.Equal(0xFFu, state);
            Assert.Equal(1, Member.SetKeypadLock(Member.KEY_SCAN, 0x00));
            Assert.Equal(1, Member.GetKeypadLock(Member.KEY_SCAN, ref state));
            Assert.Equal(0u, state);
        }

        [Fact]
        public void KeyModeIsSetAndRead()
        {
            uint mode = 0;
            Assert.Equal(1, Member.SetKeypadMode(Member.KEY_POWER, 1));
            Assert.Equal(1, Member.GetKeypadMode(Member.KEY_POWER, ref mode));
            Assert.Equal(1u, mode);
            Assert.Equal(1, Member.SetKeypadMode(Member.KEY_POWER, 0));
            Assert.Equal(1, Member.GetKeypadMode(Member.KEY_POWER, ref mode));
            Assert.Equal(0u, mode);
        }

        [Fact]
        public void KeyCodeIsSetAndRead()
        {
            uint code = 0;
            // The code stored for a key reads back as given, 0x70 and then 0x2A.
            Assert.Equal(1, Member.SetKeypadState(Member.KEY_LSTRIGGER, 0x70));
            Assert.Equal(1, Member.GetKeypadState(Member.KEY_LSTRIGGER, ref code));
            Assert.Equal(0x70u, code);
            Assert.Equal(1, Member.SetKeypadState(Member.KEY_LSTRIGGER, 0x2A));
            Assert.Equal(1, Member.GetKeypadState(Member.KEY_LSTRIGGER, ref code));
            Assert.Equal(0x2Au, code);
        }

        [Fact]
        public void SetOverAKeyMaskReachesEachKeyInItOnly()
        {
            uint state = 0;
            // KEY_ALL first gives every key 0x10, so keys outside the later mask can be checked
            // against that value.
            Assert.Equal(1, Member.SetKeypadState(Member.KEY_ALL, 0x10));
            Assert.Equal(1, Member.SetKeypadState(Member.KEY_ALPHA | Member.KEY_FN | Member.KEY_SHIFT, 0x55));
            foreach (uint key in new uint[] { Member.KEY_ALPHA, Member.KEY_FN, Member.KEY_SHIFT })
            {
                Assert.Equal(1, Member.GetKeypadState(key, ref state));
                Assert.Equal(0x55u, state);
            }
            // KEY_GENERAL lies outside the mask and keeps 0x10.
            Assert.Equal(1, Member.GetKeypadState(Member.KEY_GENERAL, ref state));
            Assert.Equal(0x10u, state);
            // A Get over a mask reads its lowest key.
            Assert.Equal(1, Member.GetKeypadState(Member.KEY_GENERAL | Member.KEY_SHIFT, ref state));
            Assert.Equal(0x10u, state);
        }

        [Fact]
        public void KeyMaskWithNoKeyIsRefused()
        {
            uint state = 0;
            // Masks 0x18 and 0x08 are refused with ERROR_PARAMETER by Set and Get alike.
            Assert.Equal(0, Member.SetKeypadLock(0x18, 0xFF));
            Assert.Equal(TestDevice.ERROR_PARAMETER, Member.GetErrorCode());
            Assert.Equal(0, Member.GetKeypadLock(0x08, ref state));
            Assert.Equal(TestDevice.ERROR_PARAMETER, Member.GetErrorCode());
        }

        [Fact]
        public void KeylightIsSwitched()
        {
            byte onOff = 9;
            Assert.Equal(1, Member.SetKeylightOnOff(1));
            Assert.Equal(1, Member.GetKeylightOnOff(ref onOff));
            Assert.Equal(1, onOff);
            Assert.Equal(1, Member.SetKeylightOnOff(0));
            Assert.Equal(1, Member.GetKeylightOnOff(ref onOff));
            Assert.Equal(0, onOff);
        }

        [Fact]
        public void ButtonAssignmentIsSetAndRead()
        {
            int keyCode = 0;
            string program = "";
            // Each button id keeps its own key code and program path.
            Assert.Equal(1, Member.SetButtonAssignment(3, 0x70, "\\Windows\\calc.exe"));
            Assert.Equal(1, Member.SetButtonAssignment(4, 0x71, "\\Program Files\\scan.exe"));
            Assert.Equal(1, Member.GetButtonAssignment(3, ref keyCode, ref program));
            Assert.Equal(0x70, keyCode);
            Assert.Equal("\\Windows\\calc.exe", program);
            Assert.Equal(1, Member.GetButtonAssignment(4, ref keyCode, ref program));
            Assert.Equal(0x71, keyCode);
            Assert.Equal("\\Program Files\\scan.exe", program);
        }

        [Fact]
        public void UnassignedButtonReadsEmpty()
        {
            // Starts with 5 and x so the read must overwrite both. No test here sets id 12, so it
            // reads back as 0 and an empty string.
            int keyCode = 5;
            string program = "x";
            Assert.Equal(1, Member.GetButtonAssignment(12, ref keyCode, ref program));
            Assert.Equal(0, keyCode);
            Assert.Equal("", program);
        }

        [Fact]
        public void ButtonIdOutOfRangeIsRefused()
        {
            int keyCode = 0;
            string program = "";
            // Ids 16 and -1 are refused, while 3, 4 and 12 are accepted above.
            Assert.Equal(0, Member.SetButtonAssignment(16, 0x70, "a.exe"));
            Assert.Equal(TestDevice.ERROR_PARAMETER, Member.GetErrorCode());
            Assert.Equal(0, Member.GetButtonAssignment(-1, ref keyCode, ref program));
            Assert.Equal(TestDevice.ERROR_PARAMETER, Member.GetErrorCode());
        }

        [Fact]
        public void HeadsetStateComesFromTheDevice()
        {
            byte state = 0;
            // No setter is called; 1 is the state the test device reports.
            Assert.Equal(1, Member.GetHeadsetState(ref state));
            Assert.Equal(1, state);
        }

        [Fact]
        public void VibratorIsSwitched()
        {
            byte onOff = 9;
            Assert.Equal(1, Member.SetVibratorPower(1));
            Assert.Equal(1, Member.GetVibratorPower(ref onOff));
            Assert.Equal(1, onOff);
            Assert.Equal(1, Member.SetVibratorPower(0));
            Assert.Equal(1, Member.GetVibratorPower(ref onOff));
            Assert.Equal(0, onOff);
        }

        [Fact]
        public void LedTakesItsThreeColoursOnly()
        {
            // Colours 0 and 2 are accepted, on and off, while colour 3 is refused.
            Assert.Equal(1, Member.SetLEDLight(0, 1));
            Assert.Equal(1, Member.SetLEDLight(2, 1));
            Assert.Equal(1, Member.SetLEDLight(0, 0));
            Assert.Equal(0, Member.SetLEDLight(3, 1));
            Assert.Equal(TestDevice.ERROR_PARAMETER, Member.GetErrorCode());
        }
    }
}
