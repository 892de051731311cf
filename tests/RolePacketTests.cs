/*
 * Sends role and error packets through the facade under their opcode numbers and checks the model
 * events and notices they cause. Empty bodies decode to default messages. Error bodies are
 * serialized with protobuf-net.
 */
using System.IO;
using RoleOpr;
using Xunit;

public class RolePacketTests
{
    [Fact]
    public void RolePacketsSendTheirEventsBaptizeWithThePacket()
    {
        KEventArgs baptize = null;
        int fighting = 0, replaced = 0, basic = 0;
        // Each listener counts its event, except the baptize one, which keeps the event data.
        ModelManager.Instance.AddModelListenner(RoleModel.FIGHTING_ROLE, e => fighting++);
        ModelManager.Instance.AddModelListenner(RoleCommand.ROLE_BAPTIZE_M, e => baptize = e.data);
        ModelManager.Instance.AddModelListenner(RoleCommand.ROLE_REPLACE_M, e => replaced++);
        ModelManager.Instance.AddModelListenner(AccountUIContent.REFLASH, e => basic++);

        foreach (Opcode opcode in new[] { Opcode.PROTO_ROLE_LIST_PUSH, Opcode.PROTO_ROLE_BAPTIZE_RET, Opcode.PROTO_ROLE_REPLACE_RET, Opcode.PROTO_BASIC_INFO_RET })
        {
            // Each packet is sent as a notification named by its opcode number with an empty body.
            ApplicationFacade.GetInstance().SendNotification(((int)opcode).ToString(), new Packet((int)opcode, new byte[0]));
        }

        Assert.Equal(new[] { 1, 1, 1 }, new[] { fighting, replaced, basic });
        // The baptize event carries the decoded reply under PROTO_VO.
        Assert.IsType<HPRoleBaptizeRet>(baptize.Get("PROTO_VO"));
    }

    [Fact]
    public void ErrorCodeShowsItsTextAsNoticeAndCodeZeroNothing()
    {
        using (GameHarness game = new GameHarness())
        {
            // Waits for the server list to appear before sending errors.
            game.RunUntil(() => game.Find(GameHarness.ServerItemPath) != null, "start");
            // Code 0 shows nothing, so the notice comes from code 1; the trailing 0 must not
            // replace it.
            foreach (int code in new[] { 0, 1, 0 })
            {
                MemoryStream body = new MemoryStream();
                ProtoBuf.Serializer.Serialize(body, new SysProtocol.HPErrorCode { errCode = code });
                ApplicationFacade.GetInstance().SendNotification(((int)Opcode.ERROR_CODE).ToString(), new Packet((int)Opcode.ERROR_CODE, body.ToArray()));
            }

            Assert.Equal("参数异常", game.Text("Notice(Clone)/Label"));
        }
    }
}
