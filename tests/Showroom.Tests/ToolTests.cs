/*
 * Tests Tools: sizes, scale ratios and box colliders taken from renderer bounds on a model built
 * from two mesh parts, the quoted JSON made from a message struct, and the mail and phone number
 * checks.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Tools: model sizes and colliders from renderer bounds, the message string and the formats.
/// </summary>
public class ToolTests
{
	/// <summary>
	/// The model is scaled by two and holds two parts. Each part's mesh spans -1 to 1 in x and z
	/// and 0 to 2 in y, and the second part sits five units along x.
	/// </summary>
	static GameObject model()
	{
		GameObject go = new GameObject("model");
		go.transform.localScale = new Vector3(2, 2, 2);
		Scene.meshPart("body", go.transform, Vector3.zero);
		Scene.meshPart("Left", go.transform, new Vector3(5, 0, 0));
		return go;
	}

	[Fact]
	public void SizesAndCollidersComeFromTheRendererBounds()
	{
		Scene.start();
		GameObject big = model();
		// The expected sizes are compared to three decimal places.
		Assert.Equal(12, Tools.modelSize(big), 3);
		big.transform.rotation = Quaternion.Euler(0, 90, 0);
		Assert.Equal(7, Tools.boxSize(big), 3);
		// boxSize hands the model back with its rotation at identity, not the 90 degrees it was
		// given.
		Assert.Equal(Quaternion.identity.eulerAngles, big.transform.eulerAngles);
		Tools.addBoxCollider(big);
		BoxCollider box = big.GetComponent<BoxCollider>();
		// The collider's centre and size match one part's mesh, which spans 0 to 2 in y, giving a
		// centre y of 1 and a size of 2.
		Assert.Equal(new Vector3(0, 1, 0), box.center);
		Assert.Equal(new Vector3(2, 2, 2), box.size);

		GameObject small = model();
		small.transform.localScale = Vector3.one;
		// The same model at scale 2 against scale 1 gives a ratio of 2.
		Assert.Equal(2, Tools.modelScale(big, small), 3);
	}

	[Fact]
	public void StructsBecomeQuotedJsonAndFormatsAreChecked()
	{
		Assert.Equal("{\"app_id\":\"a\",\"sender_phone_email\":\"b\",\"summary\":\"c\"}", Tools.structToSendString(new FAPDataNode.SMessgae("a", "b", "c")));
		// A null struct gives an empty object.
		Assert.Equal("{}", Tools.structToSendString(null));

		Assert.True(Tools.checkMailFormat("first.last@mail.example.com"));
		// An address needs a dot in its domain, and null is rejected.
		Assert.False(Tools.checkMailFormat("first.last@mail"));
		Assert.False(Tools.checkMailFormat(null));
		Assert.True(Tools.checkTelphoneNumber("4008001234"));
		// Only digits pass: a dash, a lone space or a leading space is rejected.
		Assert.False(Tools.checkTelphoneNumber("400-800"));
		Assert.False(Tools.checkTelphoneNumber(" "));
		Assert.False(Tools.checkTelphoneNumber(" 123"));
	}
}
