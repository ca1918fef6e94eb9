/*
 * The open helper starts on the first product with --url set to the given server, taps MessageBtn
 * and returns the ContactUI that ProductUI holds. Tests then type into NameInput, tap SendBtn and
 * poll with Scene.until for the warning label that the reply or the error produces.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Leaving a message: ContactUI's empty input, the post through the queue, and the reply branches.
/// </summary>
public class ContactTests
{
	static ContactUI open(string url)
	{
		Scene.openProduct(0, "--url", url);
		Scene.device("tap MessageBtn", "wait 0.1");
		return MainUI.getInstance().mProductUI.mContactUI;
	}

	[Fact]
	public void ATypedMessageReachesTheServerAndShowsSuccess()
	{
		ContactUI contact = open(Scene.messageServer());
		Assert.Equal("[393939]Northwind Furniture", Scene.label("CompanyNameLab"));
		Assert.Equal("logo", Scene.find("LogoSp").GetComponent<UISprite>().spriteName);

		Scene.device("type NameInput " + new string('x', 200));
		// Of the 200 typed characters, the input keeps 150.
		Assert.Equal(150, contact.mInput.GetComponent<UIInput>().label.text.Length);
		// A second tap while the first post is in flight leaves mIsSend true; after the reply it
		// is false again.
		Scene.device("tap SendBtn", "tap SendBtn");
		Assert.True(contact.mIsSend);
		Scene.until(() => contact.mWarningLab != null);
		Assert.Equal("[238e23]留言成功！请耐心等待回复...", contact.mWarningLab.text);
		Assert.False(contact.mIsSend);

		Scene.device("tap ContactUI/BackBtn");
		Assert.Null(Scene.find("ContactUI"));
	}

	[Fact]
	public void AnUntouchedInputWarnsForThreeSecondsAndPostsNothing()
	{
		ContactUI contact = open(Scene.messageServer());
		Scene.device("type NameInput ", "tap SendBtn");
		Assert.Equal("[ff0000]请输入留言内容...", contact.mWarningLab.text);
		Assert.False(contact.mIsSend);
		Vector3 start = contact.mWarningLab.transform.localPosition;
		Scene.device("wait 1");
		Assert.NotEqual(start, contact.mWarningLab.transform.localPosition);
		// One second plus 2.1 runs past the three-second warning, so the warning label is gone.
		Scene.device("wait 2.1");
		Assert.Null(Scene.find("ItemNameLab"));
	}

	[Fact]
	public void AnyOtherReplyOrANetworkErrorShowsFailureAndAllowsAnotherSend()
	{
		ContactUI contact = open(Scene.messageServer());
		// Calling receiveFromMessage directly with "false" shows how any reply other than success
		// is handled.
		contact.gameObject.SendMessage("receiveFromMessage", "false", SendMessageOptions.DontRequireReceiver);
		Assert.Equal("[ff0000]留言失败！请检查网络...", contact.mWarningLab.text);

		// Port 9 on the loopback address refuses the connection, so the error is logged and the
		// failure text shows.
		contact = open("http://127.0.0.1:9/");
		Scene.device("type NameInput hello", "tap SendBtn");
		Scene.until(() => contact.mWarningLab != null);
		Assert.Contains(Debug.errors, e => e.Contains("refused"));
		Assert.Equal("[ff0000]留言失败！请检查网络...", contact.mWarningLab.text);
		Assert.False(contact.mIsSend);
		Scene.device("tap SendBtn");
		Assert.True(contact.mIsSend);
		Scene.device("tap ContactUI/BackBtn");
		Assert.Null(Scene.find("ContactUI"));
	}
}
