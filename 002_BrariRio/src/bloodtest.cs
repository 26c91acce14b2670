    /*
     * Defines the XML layout for asset bundle packing settings: a named collection of bundle
     * entries, each with a title, three flags, source paths and a destination. XmlSerializer
     * writes the collection to a file and reads it back from a file or a string. Both read paths
     * use reader settings that refuse DTDs and resolve no external resources. bloodtest is an
     * empty MonoBehaviour.
     */
    using UnityEngine;
    using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;


	/// <summary>
	/// Scalar settings become attributes of the XMLAssetBundle element, while the paths become
	/// child elements.
	/// </summary>
	public class XMLAssetBundle
	{
		[XmlAttribute("title")]
		public string title;//打包包的名字
		[XmlAttribute("dependencies")]
		public bool dependencies;//是否打包依赖关系
		[XmlAttribute("fullPath")]
		public bool fullPath;//是否只能用完全路径读取
		[XmlAttribute("packTogether")]
		public bool packTogether;//是否把选择的路径打成一个包
		[XmlArray("SrcPaths")]
		[XmlArrayItem("SrcPath")]
		public string[] srcPaths;//源路径，放在Assets/Resources下的路径
		[XmlElement("DstPath")]
		public string dstPath;//目标路径，打包后ab放在什么地方
	}

	public class XMLAssetBundleCollection
	{
		[XmlElement("FileName")]
		public string fileName;//文件名
		[XmlArray("XMLAssetBundles")]
		[XmlArrayItem("XMLAssetBundle")]
		public List<XMLAssetBundle> bundles = new List<XMLAssetBundle>();

		//方法
		public void Save(string path)
		{
			XmlSerializer ser = new XmlSerializer(typeof(XMLAssetBundleCollection));
			// FileMode.Create overwrites any existing file, and the using block closes the stream
			// even if Serialize throws.
			FileStream stream = new FileStream(path, FileMode.Create);
			using (stream)
			{
				ser.Serialize(stream, this);
			}
		}

		/// <summary>
		/// Writes a sample file with one placeholder bundle holding four source paths, which shows
		/// the expected layout.
		/// </summary>
		public static void SaveEmpty(string path)
		{
			XMLAssetBundleCollection collection = new XMLAssetBundleCollection();
			collection.fileName = "testFileName";

			XMLAssetBundle assetBundle = new XMLAssetBundle ();

			assetBundle.title = "testTitle0";
			assetBundle.dependencies = true;
			assetBundle.fullPath = true;
			assetBundle.packTogether = true;
			assetBundle.srcPaths = new string[4] { "testSrcPath0_0", "testSrcPath0_1", "testSrcPath0_2", "testSrcPath0_3" };
			assetBundle.dstPath = "testDstPath0";
			collection.bundles.Add (assetBundle);

			collection.Save(path);
		}

		private static XmlReaderSettings SafeReaderSettings()
		{
			XmlReaderSettings settings = new XmlReaderSettings();
			// A document with a DTD makes the reader throw instead of processing it.
			settings.DtdProcessing = DtdProcessing.Prohibit;
			settings.XmlResolver = null;
			return settings;
		}

		public static XMLAssetBundleCollection Load(string path)
		{
			XmlSerializer ser = new XmlSerializer(typeof(XMLAssetBundleCollection));
			// FileMode.Open throws if the file does not exist.
			FileStream stream = new FileStream(path, FileMode.Open);
			using (stream)
			{
				XMLAssetBundleCollection XMLAssetBundleCollection = ser.Deserialize(XmlReader.Create(stream, SafeReaderSettings())) as XMLAssetBundleCollection;
				return XMLAssetBundleCollection;
			}
		}

		public static XMLAssetBundleCollection LoadFromText(string text)
		{
			XmlSerializer ser = new XmlSerializer(typeof(XMLAssetBundleCollection));
			// Uses the same reader settings as Load, for XML already held in memory.
			XMLAssetBundleCollection XMLAssetBundleCollection = ser.Deserialize(XmlReader.Create(new StringReader(text), SafeReaderSettings())) as XMLAssetBundleCollection;
			return XMLAssetBundleCollection;
		}
	}

/// <summary>
/// Declares no members, so attaching it adds no behaviour.
/// </summary>
public class bloodtest : MonoBehaviour{



}
