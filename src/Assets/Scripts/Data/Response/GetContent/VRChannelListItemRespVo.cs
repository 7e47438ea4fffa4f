/*
 * One entry in a VR channel list, holding an id, a name, a channel URL, a picture display type and
 * two ivop source codes, all as strings.
 */
using System;

namespace WelvaVan
{
    [Serializable]
    public class VRChannelListItemRespVo
    {
        public string id;
        public string name;
        public string channelUrl;
        public string picShowType;
        public string ivopSrcCode;
        public string ivopPsrcCode;
    }
}
