/*
 * Reads localized strings from one XML document loaded into a shared static XmlDocument. LoadFile
 * creates the document through GetInstance and then loads either a Resources TextAsset's text or a
 * file under the app's data or Documents folder. Each Read* call runs an XPath under /language,
 * keeps the resulting node list in a static buffer and returns the first node's text or all node
 * texts. Reads need LoadFile to have run first, and each read replaces the buffer of the previous
 * one.
 */
using System.IO;
using UnityEngine;
using System.Xml;

public class XMLTools{
    /// <summary>
    /// 有的地方使用到该类
    /// 设定一个XMLTools单体
    /// </summary>	
    private static XMLTools _instance;
    /// <summary>
    /// Guards creation of the instance and the shared document in GetInstance only.
    /// </summary>
    private static readonly System.Object _objLock = new System.Object();
    private static int _ErrorFlag = 0;		
    
    /// <summary>
    /// Static buffers filled by _ReadText and replaced on every read.
    /// </summary>
    private static string[] _BASE_BufferTextStringArry;
    private static XmlNodeList _BASE_BufferTextNodeList = null;
    private static string m_tempData;

    /// <summary>
    /// Created by GetInstance; every read runs its XPath against this document.
    /// </summary>
    public static XmlDocument KXmlDocument ;
	
	
	#region 资源状态

    /// <summary>
    /// 获得一个Instance
    /// </summary>
    /// <returns></returns>
    public static XMLTools GetInstance()
    {
        // Lazy creation under the lock, so only one instance and one document are ever created.
        lock (_objLock)
        {
            if (_instance == null)
            {
                _instance = new XMLTools();
                KXmlDocument=new XmlDocument();
                // With no resolver, the document does not fetch external DTDs or entities while
                // loading.
                KXmlDocument.XmlResolver = null;
            }
        }

        return _instance;
    }

    /// <summary>
    /// 得到xmldata里面的内容
    /// </summary>
    /// <param name="xmldata">外部传入的字符串</param>
    /// <param name="InReources">是否是加载获得的资源文件</param>
    /// <returns></returns>
    private static string GetFilePath(string xmldata,bool InReources)
    {
        string appFilePath = xmldata;



        string _path=string.Empty;
        // The file branch returns a file path; the Resources branch returns the file's contents.
        if(!InReources)
        {

            // On iPhone the last five characters of dataPath are dropped, then everything after
            // the last slash, and "/Documents/" is appended.
            if(Application.platform==RuntimePlatform.IPhonePlayer)
            {
				
				_path = Application.dataPath.Substring(0,Application.dataPath.Length - 5);
				
				_path = _path.Substring(0, _path.LastIndexOf('/')) + "/Documents/";
            }
            else
            {
				_path = Application.dataPath;
				_path += "/";
			}
			
			_path+= appFilePath;

            //检查外部文件是否存在
            CheckOutExist(_path);
        }
        else
        {
			
            // An empty name gives null, and LoadXML treats null as nothing to load.
            if(xmldata.Equals(string.Empty))
            {
				
                return null;
            }
            // Only the text before the first dot is used as the Resources path, so a name with an
            // extension loads without it.
            string[] xmlDataName = appFilePath.Split('.');

            //这里的XMLData是包含完整路径的字符信息
            if(xmlDataName.Length == 0)
            {
                return null;
            }
			
			TextAsset ta  = (TextAsset)Resources.Load(xmlDataName[0]);
			_path = ta.text;
        }
        return _path;
    }

    /// <summary>
    /// 检查文件是否存在，不存在创建一个文件
    /// </summary>
    /// <param name="fileWholePath">带完整路径的文件名</param>
    private static bool CheckOutExist(string fileWholePath)
    {
        if(fileWholePath.Equals(string.Empty))
        {
            return false;
        }

        // A missing file is created empty and closed right away.
        if(!File.Exists(fileWholePath))
        {
            //创建带路径的文件描述
            FileStream fs = new FileStream(fileWholePath, FileMode.Create);

            //创建用于写入的StreamWriter对象
            StreamWriter sw = new StreamWriter(fs);

            sw.Close();
            fs.Close();
        }

        return true;
    }
	

	#endregion

	#region 获得数据状态
	

    /// <summary>
    /// 读取language标签下指定节点的相信信息,使用外部文件加载
    /// </summary>
    /// <param name="NodeName">节点名</param>
    /// <returns></returns>
    public static string ReadItemText(string NodeName)
    {

        // Example: "MenuSceneStr/Finish" becomes the XPath "/language/MenuSceneStr/Finish", and
        // the first match's InnerText is returned.
        string xPath = string.Format("/language/{0}", NodeName);

        _ReadText(xPath);
        XmlNode node = _GetXMLNodeList(0);
        if (node != null)
        {
            return node.InnerText;
        }
        return null;
    }

    /// <summary>
    /// 读取language标签的Name属性
    /// </summary>
    /// <param name="vstrLanProperty">属性名</param>
    /// <returns></returns>
    public static string ReadLanguage(string vstrLanProperty)
    {
        // Selects the Name attribute of the root language element.
        string xPath = string.Format("/language/@Name", vstrLanProperty);
        _ReadText(xPath);
        XmlNode node = _GetXMLNodeList(0);
        if (node != null)
        {
            return node.InnerText;
        }
        return null;
    }
    /// <summary>
    /// 读取language标签下指定节点的相信信息,使用外部文件加载
    /// </summary>
    /// <param name="NodeName">节点名</param>
    /// <returns></returns>
    public static string[] ReadItemsText(string NodeName)
    {
        // Returns the InnerText of every node that matches, in document order.
        string xPath = string.Format("/language/{0}", NodeName);

        _ReadText(xPath);
        return _GetTheBufferString();
    }
	#endregion
	
	#region 读取文件状态
	
	/// <summary>
	/// 加载XML 文件
	/// </summary>
	/// <param name="xmlFileName"></param>
	/// <param name="InResources"></param>
    public static void LoadFile(string xmlFileName,bool InResources=true)
    {
		// GetInstance must run first so the shared document exists before LoadXML writes into it.
		GetInstance();
		LoadXML(ref KXmlDocument,xmlFileName,InResources);
    }
	#endregion
	
    private static void LoadXML(ref XmlDocument vXMLD,string xmlFileName,bool InResources)
    {

        m_tempData = GetFilePath(xmlFileName,InResources);

        // A null or empty result leaves the document as it was.
        if (m_tempData == null || m_tempData.Equals(string.Empty))
        {
			return;
		}
		// Resources content is parsed directly as text; otherwise the returned path is loaded from
		// disk.
		if(InResources)
		{
        	vXMLD.LoadXml(m_tempData);
		}
		else
		{
			vXMLD.Load(m_tempData);
		}
	}
	
    private static void _ReadText(string vstr_xPath)
    {
        if(!_CheckXPath(vstr_xPath))
        {
            // _ErrorFlag is incremented here and in _GetXMLNodeList.
            _ErrorFlag ++;
            return;
        }

        // The buffers are cleared before the new selection, so no results from an earlier query
        // remain.
        _ReInitBuff();
        _ReadSceneObject(vstr_xPath, ref _BASE_BufferTextNodeList);
    }


    private static bool _CheckXPath(string vstr_xPath)
    {
        if(vstr_xPath.Equals(string.Empty) || vstr_xPath ==null)
        {
            return false;
        }

        return true;
    }


    private static void _ReadSceneObject(string vstrPath, ref XmlNodeList vReturnlist)
    {
        // Stores the matching nodes in the shared buffer passed by ref.
        vReturnlist = KXmlDocument.SelectNodes(vstrPath);
    }


    private static XmlNode _GetXMLNodeList(int nIndex)
    {
        if (_BASE_BufferTextNodeList == null && _BASE_BufferTextNodeList.Count == 0)
        {
            _ErrorFlag ++;
            return null;
        }

        if (_BASE_BufferTextNodeList.Count > nIndex - 1 &&  nIndex < 0)
        {
            _ErrorFlag ++;
            return null;
        }

        // Reads the buffer that the preceding _ReadText call filled.
        return _BASE_BufferTextNodeList[nIndex];
    }

    private static string[] _GetTheBufferString()
    {
        string vStr = string.Empty;
        // The buffer must have been filled by _ReadText before this runs.
        int nnum = _BASE_BufferTextNodeList.Count;

        _BASE_BufferTextStringArry = new string[nnum];

        for(int i=0; i < nnum; i ++)
        {
            vStr = _BASE_BufferTextNodeList[i].InnerText;
            _BASE_BufferTextStringArry[i] = vStr;
        }

        return _BASE_BufferTextStringArry;
    }

    /// <summary>
    /// 全部初始化
    /// </summary>
    private static void _ReInitBuff()
    {
        // Resets both buffers to null.
        _BASE_BufferTextNodeList = null;
        _BASE_BufferTextStringArry = null;
    }
}
