/*
 * Writes the single site configuration row. Edit updates the settings form columns of the row with
 * info.ID, and UpdateUpFiles updates only the upload folder and file lists of row 1.
 */
using Model;

namespace DAL
{
    /// <summary>
    /// 站点配置 [m_config]（只有 ID 为 1 的一行）
    /// </summary>
    public class ConfigDAL : BaseDAL<ConfigInfo>
    {
        /// <summary>保存站点设置表单的各列（UpFolds/UpFiles 不变，由 UpdateUpFiles 写入），返回 ID，失败为 0</summary>
        public static new int Edit(ConfigInfo info)
        {
            // 27 columns map to @p0 through @p26 in argument order, and ID is @p27. Adding a
            // column means renumbering the placeholders and keeping the argument list in the same
            // order.
            int n = Execute("UPDATE [m_config] SET Logo=@p0,WebName=@p1,ComName=@p2,BankName=@p3,BankAccount=@p4,BankNum=@p5,Government=@p6,Courthouse=@p7,"
                + "Contact=@p8,Address=@p9,Phone=@p10,NumType=@p11,ZeroCount=@p12,EasyZeGai1=@p13,EasyZeGai2=@p14,EasyChuFa1=@p15,EasyChuFa2=@p16,EasyChuFa3=@p17,"
                + "ParkWhich=@p18,ParkAddress=@p19,ParkPhone=@p20,ParkGaoZhi=@p21,ParkChuFa1=@p22,ParkChuFa2=@p23,ParkChuFa3=@p24,EasyPrint=@p25,ParkPrint=@p26 WHERE ID=@p27",
                info.Logo, info.WebName, info.ComName, info.BankName, info.BankAccount, info.BankNum, info.Government, info.Courthouse,
                info.Contact, info.Address, info.Phone, info.NumType, info.ZeroCount, info.EasyZeGai1, info.EasyZeGai2, info.EasyChuFa1, info.EasyChuFa2, info.EasyChuFa3,
                info.ParkWhich, info.ParkAddress, info.ParkPhone, info.ParkGaoZhi, info.ParkChuFa1, info.ParkChuFa2, info.ParkChuFa3, info.EasyPrint, info.ParkPrint, info.ID);
            return n > 0 ? info.ID : 0;
        }

        /// <summary>保存上传设置：文件夹和文件列表（逗号分隔）</summary>
        public static bool UpdateUpFiles(string upFolds, string upFiles)
        {
            // Null lists are stored as empty strings; returns false when row 1 does not exist.
            return Execute("UPDATE [m_config] SET UpFolds=@p0,UpFiles=@p1 WHERE ID=1", upFolds ?? "", upFiles ?? "") > 0;
        }
    }
}
