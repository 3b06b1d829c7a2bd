// Stand-in for the maker's GALRITIXNetwork device library, which can't be had here. It holds only
// what the report library calls, plus a way to fill in the values of a device that was read. No
// device or network is reached.
using System.Collections.Generic;

namespace GALRITIXNetwork
{
    /// <summary>
    /// A plain device, not on the LAN.
    /// </summary>
    public class GALRITIXDevice
    {
    }

    /// <summary>
    /// A device on the LAN, with its model and the string values of its properties.
    /// </summary>
    public class GALRITIXLanDevice : GALRITIXDevice
    {
        private readonly Dictionary<ushort, string> m_properties = new Dictionary<ushort, string>();

        public GALRITIXLanDevice(GALRITIXDeviceModel model)
        {
            ModelType = model;
        }

        public GALRITIXDeviceModel ModelType { get; private set; }

        public void SetPropertyString(ushort id, string value)
        {
            m_properties[id] = value;
        }

        /// <summary>
        /// Returns the value held for the property id, or null when none is held.
        /// </summary>
        public string GetPropertyString(ushort id, byte subId, ushort parentId)
        {
            string value;
            return m_properties.TryGetValue(id, out value) ? value : null;
        }
    }

    public enum GALRITIXProperty : ushort
    {
        CustomerName,
        CustomerId,
        ObjectId
    }

    public enum GALRITIXDeviceModel
    {
        ACE2240,
        ACE5640,
        ACE1140,
        ACE5040,
        ACE6040,
        ACE6044,
        ACE6140,
        ACE6144,
        ACE1180,
        ACE1185,
        ACE1280,
        ACE1285,
        ACE6082_HWLINT,
        ACE6082_HWRINT,
        ACE6026_EXTERNAL,
        ACE6028_EXTERNAL,
        ACE6026_INTERNAL,
        ACE6028_INTERNAL,
        ACE6026B_INTERNAL,
        ACE6026B_EXTERNAL,
        ACE6046_EXTERNAL,
        ACE6048_EXTERNAL,
        ACE2214,
        ACE2220,
        ACE6214_1,
        ACE6214_3,
        ACE6214_1_V2,
        ACE6214_3_V2,
        ACE6214_1_V2_WM,
        ACE6214_3_V2_WM,
        ACE6214_1_IL,
        ACE6214_3_IL,
        ACE6214B_1_V1_0,
        ACE6214B_3_V1_0,
        ACE6214B_1_V1_0_WM,
        ACE6214B_3_V1_0_WM,
        ACE6314B_1_V1_0,
        ACE6314B_3_V1_0,
        ACE6314B_1_V1_0_WM,
        ACE6314B_3_V1_0_WM,
        ACE6314B_1_V1_0_AUX,
        ACE6214B_1_V2_0,
        ACE6214B_3_V2_0,
        ACE6214B_1_V2_0_WM,
        ACE6214B_3_V2_0_WM,
        ACE6214B_1_V2_0_AUX,
        ACE6314B_1_V2_0,
        ACE6314B_3_V2_0,
        ACE6314B_1_V2_0_WM,
        ACE6314B_3_V2_0_WM,
        ACE6214B_1_V3_0,
        ACE6490_CAR,
        ACE6315B_1_V3_0,
        ACE6315B_3_V3_0,
        ACE6314B_1_V2_0_ILSMU,
        ACE6314B_1_V2_0_AUX_ILSMU,
        ACE3126,
        ACE3180,
        ACE1108,
        ACE1112,
        ACE1124,
        ACE1112BEA,
        ACE2105,
        ACE2106,
        ACE2115,
        ACE2126,
        ACE3205,
        ACE3215,
        ACE3220,
        ACE3224,
        ACE1180MINI,
        ACE1280MINI,
        ACE2201,
        ACE2703,
        ACE2703M,
        ACE2211,
        ACE2211_V110,
        ACE2211_V111,
        ACE2211_VYYY,
        ACE2211M,
        ACE2211M_V22,
        ACE2211P,
        ACE3211_10,
        ACE3211_20,
        ACE3211G,
        ACE3735,
        ACE3735M,
        ACE4221_16,
        ACE4221_32,
        ACE6180,
        ACE6302_EVEFLEXI,
        ACE6402_EVEFLEXI,
    }
}
