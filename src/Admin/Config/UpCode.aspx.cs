/*
 * Builds a flat list of tree nodes describing the site's folders and files for the markup. Each
 * node is a JSON object string with id, parent id, name, full path, checked flag and type (1 for
 * folder, 2 for file). Page_Load reads the saved folder and file selections from config row 1,
 * maps the site root, and starts Child at parent id 0. Child recurses through subfolders and
 * shares the id counter and node list across calls. Page_Load then joins the nodes with commas
 * into nodejson.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Util;

namespace UI.Admin.Config
{
	public class UpCode : BLL.BaseAdmin
    {
        /// <summary>
        /// Nodes are collected across all recursive Child calls in the order they are found.
        /// </summary>
        List<string> nodes = new List<string>();
        /// <summary>
        /// id is the running node counter, so every node id is unique within one request.
        /// </summary>
        public int id = 0; public string root = "", path = "", nodejson = "", domain = "";
        public string[] extlist = { ".aspx", ".html", ".txt", ".dll", ".js", ".css", ".jpg", ".jpeg", ".png", ".ico", ".gif", ".Master" };//有效文件类型
        public string[] foldlist = new string[] { };//有效文件夹
        public string[] filelist = new string[] { };//有效文件
        protected void Page_Load(object sender, EventArgs e)
        {
            var info = DAL.ConfigDAL.FindOneByID(1);
            // The empty-string checks stop Split from yielding one empty entry, so nothing is
            // preselected when no folders or files are saved.
            if (info.UpFolds != "") { foldlist = info.UpFolds.Split(','); }
            if (info.UpFiles != "") { filelist = info.UpFiles.Split(','); }
            domain = Common.Domain;path = Server.MapPath("/");
            root = Server.MapPath("/");
            Child(0, path);
            nodejson = string.Join(",", nodes);
        }
        /// <summary>
        /// Lists one folder level. It emits the kept subfolders first, then the matching files of
        /// this folder, then recurses into each kept subfolder.
        /// </summary>
        public void Child(int parentid,string path)
        {
            var dirs = Directory.GetDirectories(path);//子文件夹
            DirectoryInfo di = new DirectoryInfo(path);
            FileInfo[] fs = null;
            if (parentid == 0) { fs = di.GetFiles(); }
            else { fs = di.GetFiles().OrderByDescending(f => f.LastAccessTime).ToArray(); }//最近访问时间排序
            List<int> childs = new List<int>();
            List<string> paths = new List<string>();
            foreach (var item in dirs)
            {
                var childfiles = Directory.GetFiles(item);//含有文件
                var childdirs = Directory.GetDirectories(item);//子文件夹
                var count = 0;
                foreach (var f in childfiles)
                {
                    var filename = f.Substring(f.LastIndexOf("\\") + 1, f.Length - f.LastIndexOf("\\") - 1);
                    // The extension is the text after the last '.', so "site.min.css" gives
                    // ".css". The comparison is case-sensitive, and ".Master" matches only with
                    // that capital.
                    if (extlist.Contains("." + filename.Split('.')[filename.Split('.').Length-1])&&!filename.Contains(".aspx.cs")) { count++; }
                }
                // A subfolder is kept only if it directly holds a matching file or has any
                // subfolder at all, even an empty one.
                if (count+childdirs.Length>0)
                {
                    id++;
                    childs.Add(id);
                    var foldname = item.Substring(item.LastIndexOf("\\") + 1, item.Length - item.LastIndexOf("\\") - 1);
                    paths.Add(item);
                    // Checked is true when the folder's path, relative to root and with forward
                    // slashes, appears in the saved folder list. For example, "D:\site\js" with
                    // root "D:\site\" gives "js".
                    nodes.Add("{ \"id\": "+id+", \"pId\": "+parentid+", \"name\": \""+foldname+"\", \"title\": \""+item.Replace("\\","/")+ "\", \"checked\": " + (foldlist.Contains(item.Replace(root,"").Replace("\\", "/"))?"true":"false")+", \"open\": false, \"type\":1 }");
                }
            }
            foreach (FileInfo fi in fs)
            {
                // The counter advances for every file, including ones filtered out below, so file
                // ids can skip numbers.
                id++;
                var filename = fi.FullName.Substring(fi.FullName.LastIndexOf("\\") + 1, fi.FullName.Length - fi.FullName.LastIndexOf("\\") - 1);
                if (extlist.Contains("." + filename.Split('.')[filename.Split('.').Length - 1])&&!filename.Contains(".aspx.cs"))
                {
                    nodes.Add("{ \"id\": "+id+", \"pId\": "+parentid+", \"name\": \""+filename + "\", \"title\": \"" + fi.FullName.Replace("\\", "/") + "\", \"checked\": " + (filelist.Contains(fi.FullName.Replace(root, "").Replace("\\", "/")) ? "true" : "false") + ", \"type\":2}");
                }
            }
            // childs[i] and paths[i] were added together, so each recursion gets the id assigned
            // to that folder's node as its parent id.
            for(int i=0;i<paths.Count;i++)
            {
                Child(childs[i], paths[i]);
            }
        }
	}
}
