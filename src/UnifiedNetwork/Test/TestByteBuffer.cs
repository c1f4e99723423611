/*
 * Round-trip test for ByteBuf, run as a Unity component. StartTest runs numberIterations
 * iterations. Each iteration builds numberTestPerIterations random TestData entries and writes
 * every entry into one shared buffer with the Put method for its type. It then reads the entries
 * back in the same order with the matching Get method. Any value read back that differs from the
 * one written is logged and counted, and a non-zero count is reported as an error when the
 * iteration ends. Each TestData draws its own type and value in its constructor, so the sequence
 * of types changes from run to run.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnifiedNetwork.Test {
    public class TestByteBuffer : MonoBehaviour {

        /// <summary>
        /// Number of iterations StartTest runs, each with freshly generated data; with both counts
        /// at 100, a full test performs 100 × 100 = 10,000 write/read pairs.
        /// </summary>
        public int numberIterations = 100;
        public int numberTestPerIterations = 100;
        
        /// <summary>
        /// A single buffer is shared by every iteration, which is why StartIteration calls Reset on
        /// it before writing.
        /// </summary>
        private ByteBuf buffer = new ByteBuf();
        
        public void StartTest() {
            for (int i = 0; i < numberIterations; i++) {
                StartIteration(i);
            }
        }

        /// <summary>
        /// Writes all generated values first, then reads them back. Both loops walk testData from
        /// index 0 upward, so the k-th Get call pairs with the k-th Put call of the same type. An
        /// entry whose type has no case in the write loop also has none in the read loop, which
        /// keeps the two sequences aligned.
        /// </summary>
        private void StartIteration(int iterationIndex) {
            // Counts mismatches within this iteration only; the total is reported after both loops
            // finish.
            int wrongValueCounter = 0;
            List<TestData> testData = GenerateTestData();
            buffer.Reset();

            for (int i = 0; i < testData.Count; i++) {
                switch (testData[i].type) {
                    case TestDataType.SBYTE: {
                        buffer.PutSbyte(testData[i].sbyteData);
                        break;
                    }
                    case TestDataType.BYTE: {
                        buffer.PutByte(testData[i].byteData);
                        break;
                    }
                    case TestDataType.SHORT: {
                        buffer.PutShort(testData[i].shortData);
                        break;
                    }
                    case TestDataType.USHORT: {
                        buffer.PutUshort(testData[i].ushortData);
                        break;
                    }
                    case TestDataType.INT: {
                        buffer.PutInt(testData[i].intData);
                        break;
                    }
                    case TestDataType.UINT: {
                        buffer.PutUint(testData[i].uintData);
                        break;
                    }
                    case TestDataType.LONG: {
                        buffer.PutLong(testData[i].longData);
                        break;
                    }
                    case TestDataType.ULONG: {
                        buffer.PutUlong(testData[i].ulongData);
                        break;
                    }
                    case TestDataType.FLOAT: {
                        buffer.PutFloat(testData[i].floatData);
                        break;
                    }
                }
            }

            // The read phase starts only after every write and follows the same index order,
            // because each Get is checked against the value put at the same position.
            for (int i = 0; i < testData.Count; i++) {
                switch (testData[i].type) {
                    case TestDataType.SBYTE: {
                        sbyte _value = buffer.GetSbyte();
                        if (_value != testData[i].sbyteData) {
                            Debug.Log("Wrong sbyte: " + _value + " --- "+testData[i].sbyteData);
                            wrongValueCounter++;
                        }
                        break;
                    }
                    case TestDataType.BYTE: {
                        byte _value = buffer.GetByte();
                        if (_value != testData[i].byteData) {
                            Debug.Log("Wrong byte: " + _value + " --- "+testData[i].byteData);
                            wrongValueCounter++;
                        }
                        break;
                    }
                    case TestDataType.SHORT: {
                        short _value = buffer.GetShort();
                        if (_value != testData[i].shortData) {
                            Debug.Log("Wrong short: " + _value + " --- "+testData[i].shortData);
                            wrongValueCounter++;
                        }
                        break;
                    }
                    case TestDataType.USHORT: {
                        ushort _value = buffer.GetUshort();
                        if (_value != testData[i].ushortData) {
                            Debug.Log("Wrong ushort: " + _value + " --- "+testData[i].ushortData);
                            wrongValueCounter++;
                        }
                        break;
                    }
                    case TestDataType.INT: {
                        int _value = buffer.GetInt();
                        if (_value != testData[i].intData) {
                            Debug.Log("Wrong int: " + _value + " --- "+testData[i].intData);
                            wrongValueCounter++;
                        }
                        break;
                    }
                    case TestDataType.UINT: {
                        uint _value = buffer.GetUint();
                        if (_value != testData[i].uintData) {
                            Debug.Log("Wrong uint: " + _value + " --- "+testData[i].uintData);
                            wrongValueCounter++;
                        }
                        break;
                    }
                    case TestDataType.LONG: {
                        long _value = buffer.GetLong();
                        if (_value != testData[i].longData) {
                            Debug.Log("Wrong long: " + _value + " --- "+testData[i].longData);
                            wrongValueCounter++;
                        }
                        break;
                    }
                    case TestDataType.ULONG: {
                        ulong _value = buffer.GetUlong();
                        if (_value != testData[i].ulongData) {
                            Debug.Log("Wrong ulong: " + _value + " --- "+testData[i].ulongData);
                            wrongValueCounter++;
                        }
                        break;
                    }
                    // Floats are compared with exact inequality, so the round trip must give back
                    // exactly the value that was written, not an approximation.
                    case TestDataType.FLOAT: {
                        float _value = buffer.GetFloat();
                        if (_value != testData[i].floatData) {
                            Debug.Log("Wrong float: " + _value + " --- "+testData[i].floatData);
                            wrongValueCounter++;
                        }
                        break;
                    }
                }
            }

            // A clean iteration logs only the completion line below; mismatches add one error line
            // with the count, e.g. three wrong values log "Number Wrong Value: 3".
            if (wrongValueCounter > 0) {
                Debug.LogError("Number Wrong Value: " + wrongValueCounter);
            }
            
            Debug.Log("ByteBuffer test "+iterationIndex+" done, contains "+numberTestPerIterations+" attempts!");
        }

        /// <summary>
        /// Returns a new list of numberTestPerIterations entries. Each TestData constructor picks
        /// its own type and value, so this method only controls the count. At zero the list is
        /// empty and the iteration writes and reads nothing.
        /// </summary>
        private List<TestData> GenerateTestData() {
            List<TestData> result = new List<TestData>();
            for (int i = 0; i < numberTestPerIterations; i++) {
                TestData testData = new TestData();
                result.Add(testData);
            }
            return result;
        }
    }

    /// <summary>
    /// Holds one random test value: type decides which typed field carries the data, and the other
    /// fields keep their default of zero.
    /// </summary>
    class TestData {
        public TestDataType type;

        public sbyte sbyteData;
        public byte byteData;
        public short shortData;
        public ushort ushortData;
        public int intData;
        public uint uintData;
        public long longData;
        public ulong ulongData;
        public float floatData;
        public double doubleData;

        public TestData() {
            // The integer overload of Random.Range excludes its upper bound, so this draws 0 to 9
            // and casts it to TestDataType. The switch then fills only the field for the drawn
            // type.
            type = (TestDataType) Random.Range(0, 10);
            switch (type) {
                case TestDataType.SBYTE:
                    sbyteData = (sbyte) Random.Range(-128, 127);
                    break;
                case TestDataType.BYTE:
                    byteData = (byte) Random.Range(0, 255);
                    break;
                case TestDataType.SHORT:
                    shortData = (short) Random.Range(-32768, 32767);
                    break;
                case TestDataType.USHORT:
                    ushortData = (ushort) Random.Range(0, 65535);
                    break;
                case TestDataType.INT:
                    // For int, uint, long and ulong the value is drawn from the int range and then
                    // cast. As a result, uint and ulong fall between 0 and int.MaxValue minus one,
                    // and long stays inside the int range.
                    intData = (int) Random.Range(int.MinValue, int.MaxValue); ;
                    break;
                case TestDataType.UINT:
                    uintData = (uint) Random.Range(0, int.MaxValue);
                    break;
                case TestDataType.LONG:
                    longData = (long) Random.Range(int.MinValue, int.MaxValue);
                    break;
                case TestDataType.ULONG:
                    ulongData = (ulong) Random.Range(0, int.MaxValue);
                    break;
                case TestDataType.FLOAT:
                    // The float overload of Random.Range is used here with bounds spanning the
                    // whole finite float range.
                    floatData = (float) Random.Range(float.MinValue, float.MaxValue);
                    break;
                case TestDataType.DOUBLE:
                    doubleData = (double)Random.Range(float.MinValue, float.MaxValue);
                    break;
            }
        }

        /// <summary>
        /// Formats as the type name, a colon and the value of that type's field; a type with no
        /// case here, such as LONG or ULONG, leaves the result as string.Empty.
        /// </summary>
        public override string ToString() {
            string result = string.Empty;
            switch (type) {
                case TestDataType.BYTE:
                    result = type + ": " + byteData;
                    break;
                case TestDataType.SBYTE:
                    result = type + ": " + sbyteData;
                    break;
                case TestDataType.SHORT:
                    result = type + ": " + shortData;
                    break;
                case TestDataType.USHORT:
                    result = type + ": " + ushortData;
                    break;
                case TestDataType.INT:
                    result = type + ": " + intData;
                    break;
                case TestDataType.UINT:
                    result = type + ": " + uintData;
                    break;
                case TestDataType.FLOAT:
                    result = type + ": " + floatData;
                    break;
                case TestDataType.DOUBLE:
                    result = type + ": " + doubleData;
                    break;
            }
            return result;
        }
    }
}
