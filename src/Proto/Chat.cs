// Chat packets: sending a message, pushed messages and one chat message.
using System.Collections.Generic;
using ProtoBuf;

namespace Chat
{
    /// <summary>
    /// HPPushChat carries a list of these. HPSendChat sends only the text and type, with no name.
    /// </summary>
    [ProtoContract]
    public class HPChatMsg
    {
        [ProtoMember(1)]
        public string playerName;
        [ProtoMember(2)]
        public string chatMsg;
        [ProtoMember(3)]
        public int chatType;
    }

    [ProtoContract]
    public class HPPushChat
    {
        /// <summary>
        /// The list shares the name chatMsg with the string field inside each element.
        /// </summary>
        [ProtoMember(1)]
        public List<HPChatMsg> chatMsg = new List<HPChatMsg>();
    }

    [ProtoContract]
    public class HPSendChat
    {
        [ProtoMember(1)]
        public string chatMsg;
        [ProtoMember(2)]
        public int chatType;
    }
}
