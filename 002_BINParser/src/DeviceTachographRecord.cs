/*
 * Unpacks a tachograph status record into bit fields. P1 bits 8–31 hold the two drivers' working
 * states, the motion flag, the time-related states, card presence and overspeed. P2 holds 2-bit
 * event, handling, performance and direction fields plus shaft speed and vehicle speed.
 */
using System;

namespace BINParser
{
    public sealed class DeviceTachographRecord : DeviceRecord
    {
        public readonly TachDriverWorkingStateType Driver1WorkingState;
        public readonly TachDriverWorkingStateType Driver2WorkingState;
        public readonly TachCommonStateType VehicleMotion;
        public readonly TachDriverTimeRelatedStateType Driver1TimeRelatedState;
        public readonly TachDriverTimeRelatedStateType Driver2TimeRelatedState;
        public readonly TachCommonStateType Driver1Card;
        public readonly TachCommonStateType Driver2Card;
        public readonly TachCommonStateType VehicleOverspeed;
        public readonly TachCommonStateType SystemEvent;
        public readonly TachCommonStateType HandlingInformation;
        public readonly TachPerfomanceType TachographPerformance;
        public readonly TachDirectionType DirectionIndicator;
        public readonly Double ShaftSpeed;
        public readonly Int32 VehicleSpeed;

        internal DeviceTachographRecord(UInt32 TIME, UInt32 P1, UInt32 P2, UInt32 FLAGS)
            : base(TIME, P1, P2, FLAGS)
        {
            TypeId = RecordType.TachographRecord;
            // The working states are 3 bits each, at bits 8 and 11; motion is the 2 bits at 14–15.
            Driver1WorkingState = (TachDriverWorkingStateType)((P1 >> 8) & 7);
            Driver2WorkingState = (TachDriverWorkingStateType)((P1 >> 11) & 7);
            VehicleMotion = (TachCommonStateType)((P1 >> 14) & 3);
            // The fields interleave: driver 1 time state is at bits 16–19, card at 20–21 and
            // overspeed at 22–23, then driver 2 time state is at 24–27 and card at 28–29; bits
            // 30–31 are not read.
            Driver1TimeRelatedState = (TachDriverTimeRelatedStateType)((P1 >> 16) & 15);
            Driver2TimeRelatedState = (TachDriverTimeRelatedStateType)((P1 >> 24) & 15);
            Driver1Card = (TachCommonStateType)((P1 >> 20) & 3);
            Driver2Card = (TachCommonStateType)((P1 >> 28) & 3);
            VehicleOverspeed = (TachCommonStateType)((P1 >> 22) & 3);

            // P2 packs four 2-bit state fields into its low byte.
            SystemEvent = (TachCommonStateType)((P2) & 3);
            HandlingInformation = (TachCommonStateType)((P2 >> 2) & 3);
            TachographPerformance = (TachPerfomanceType)((P2 >> 4) & 3);
            DirectionIndicator = (TachDirectionType)((P2 >> 6) & 3);
            // Bits 8–23 give shaft speed in steps of 1/8, e.g. a raw 0x0640 (1600) yields 200.0.
            ShaftSpeed = 0.125 * (Int32)((P2 >> 8) & 0xFFFF);
            // The top byte is the vehicle speed, an integer from 0 to 255.
            VehicleSpeed = ((Int32)(P2 >> 24)) & 0xFF;
        }

        public override String ToString()
        {
            // SystemEvent, HandlingInformation and TachographPerformance are decoded but left out
            // of this text.
            return String.Format("С. вод 1: {0}, С. вод 2: {1}, время вод. 1: {2}, время вод. 2: {3}, карта 1: {4}, карта 2: {5}, движение: {6}, прев. ск-ти: {7}направл. движ.: {8}, обороты тах.: {9}, скорость: {10}",
                Driver1WorkingState, Driver2WorkingState, Driver1TimeRelatedState, Driver2TimeRelatedState, Driver1Card, Driver2Card, VehicleMotion, VehicleOverspeed, DirectionIndicator, ShaftSpeed, VehicleSpeed);
        }
    }
}
