/*
 * Admin-side create, read, update and delete actions for categories, news, products and news
 * types. Each method reads its inputs from the current request through JobRequest, calls the
 * matching DAL class, and wraps the outcome into a string with GetSuccess or GetFaild. List
 * methods return an object with List and Count members. Save methods insert when the posted ID is
 * 0 and update otherwise. Delete methods hand the posted IDs string, together with a bracketed
 * table name, to CommonDAL.DeleteByIDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Model;
using DAL;
using System.Dynamic;
using Util;

namespace UI.Tools
{
    /// <summary>
    /// Admin 的摘要说明
    /// </summary>
    public partial class Admin : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        private sealed partial class AdminActions
        {
            /// <summary>
            ///获取分类列表
            /// </summary>
            /// <returns></returns>
            internal string GetCategoryList(int AdminID)
            {
                int Source = JobRequest.GetRequestInt("Source");  //1新闻 2图片,  3菜单
                int count = 0;


                // All categories are loaded in one call, and the parent/child ordering below is
                // built in memory from that single list.
                List<CategoryInfo> categoryList = CategoryDAL.FindAll();

                // Top-level categories are those with ParentID 0, and they keep the order in which
                // FindAll returned them.
                List<CategoryInfo> topList = categoryList.Where(x => x.ParentID == 0).ToList();
                List<CategoryInfo> orderedList = new List<CategoryInfo>();
                // Each top-level category is followed directly by its own children. For example,
                // A(ID 1, parent 0), B(ID 2, parent 0) and C(ID 3, parent 1) come out as A, C, B.
                // Only two levels are emitted, so a category whose parent is not top-level does
                // not appear in orderedList.
                foreach (var category in topList)
                {
                    orderedList.Add(category);
                    orderedList.AddRange(categoryList.Where(x => x.ParentID == category.ID));
                }

                // The result uses the same List/Count shape as the paged list methods below.
                dynamic result = new ExpandoObject();
                result.List = orderedList;
                result.Count = count;

                return GetSuccess("获取成功", result);
            }

            /// <summary>
            /// 保存分类
            /// </summary>
            /// <returns></returns>
            internal string SaveCategory(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");    //编号
                int ParentID = JobRequest.GetRequestInt("ParentID");    //父级
                string Name = JobRequest.GetRequestString("Name");    //名字
                int Sort = JobRequest.GetRequestInt("Sort");    //排序
                int Source = JobRequest.GetRequestInt("Source");  //1新闻 2图片,  3菜单

                int result = 0;
                // The posted ID decides the path below, where 0 means a new category and any other
                // value edits the row with that ID.
                CategoryInfo info = new CategoryInfo
                {
                    ID = ID,
                    ParentID = ParentID,
                    Name = Name,
                    Sort = Sort
                };
                // Only the sign of the int returned by Save or Edit decides success, and that same
                // value is passed back to the caller as data.
                if (ID == 0)
                {
                    result = CategoryDAL.Save(info);
                }
                else
                {
                    result = CategoryDAL.Edit(info);
                }
                if (result > 0)
                {
                    return GetSuccess("保存成功", result);
                }
                return GetFaild("保存失败");
            }

            /// <summary>
            /// 删除分类
            /// </summary>
            /// <returns></returns>
            internal string DeleteCategories(int AdminID)
            {
                string IDs = JobRequest.GetRequestString("IDs");                //编号
                int Source = JobRequest.GetRequestInt("Source");  //1新闻 2图片,  3菜单
                // The IDs string is passed on exactly as received, and the table name chooses
                // which table DeleteByIDs removes rows from.
                bool result = CommonDAL.DeleteByIDs(IDs, "[m_category]");
                if (result)
                {
                    return GetSuccess("删除成功", "");
                }
                return GetFaild("删除失败");

            }


            /// <summary>
            /// 获取新闻列表
            /// </summary>
            /// <returns></returns>
            internal string GetNewsPage(int AdminID)
            {
                int NewsTypeID = JobRequest.GetRequestInt("NewsTypeID");    //类型
                // The pager built from the request decides which page is fetched, and FindPage
                // fills count through its out parameter.
                PagerInfo Pager = JobRequest.GetRequestPager();           //分页
                int count = 0;

                // The posted NewsTypeID is handed to the DAL as the type argument, next to the
                // fixed -1.
                List<NewsInfo> list = NewsDAL.FindPage(Pager, -1, NewsTypeID, out count);

                dynamic result = new ExpandoObject();
                result.List = list;
                result.Count = count;

                return GetSuccess("获取成功", result);
            }

            /// <summary>
            /// 保存新闻
            /// </summary>
            /// <returns></returns>
            internal string SaveNews(int AdminID)
            {


                int ID = JobRequest.GetRequestInt("ID");                //编号
                int NewsTypeID = JobRequest.GetRequestInt("NewsTypeID");//类型
                string Title = JobRequest.GetRequestString("Title");    //标题
                string Img = JobRequest.GetRequestString("Img");        //图片
                // The posted body is run through ReplaceContent before it is stored, so what is
                // saved can differ from what the client sent.
                string Context = ReplaceContent(JobRequest.GetRequestString("Context"));    //内容
                int ClickCount = JobRequest.GetRequestInt("ClickCount");//浏览量
                int Sort = JobRequest.GetRequestInt("Sort");            //排序
                int Source = JobRequest.GetRequestInt("Source");  //1新闻 2图片,  3菜单

                // Every occurrence of Common.Domain is removed from the image path. With a domain
                // D, the value "D/up/a.jpg" is stored as "/up/a.jpg".
                Img = Img.Replace(Common.Domain, "");
                int result = 0;
                // CreateDate is set to the current time on both the insert and the update path,
                // and what Update does with it is up to NewsDAL.
                NewsInfo info = new NewsInfo
                {
                    ID = ID,
                    NewsTypeID = NewsTypeID,
                    Title = Title,
                    Img = Img,
                    Context = Context,
                    ClickCount = ClickCount,
                    Sort = Sort,
                    CreateDate = DateTime.Now,
                };
                // ID 0 inserts through NewsDAL.Save, and any other ID goes to NewsDAL.Update. A
                // result greater than 0 counts as success.
                if (ID == 0)
                {
                    result = NewsDAL.Save(info);
                }
                else
                {
                    result = NewsDAL.Update(info);
                }
                if (result > 0)
                {
                    return GetSuccess("保存成功", result);
                }
                return GetFaild("保存失败");

            }

            /// <summary>
            /// 删除新闻
            /// </summary>
            /// <returns></returns>
            internal string DeleteNews(int AdminID)
            {
                string IDs = JobRequest.GetRequestString("IDs");        //编号
                int Source = JobRequest.GetRequestInt("Source");  //1新闻 2图片,  3菜单
                // News rows are deleted by the posted IDs in the news table, using the same
                // pattern as the category and product deletes.
                bool result = CommonDAL.DeleteByIDs(IDs, "[m_news]");
                if (result)
                {
                    return GetSuccess("删除成功", "");
                }
                return GetFaild("删除失败");

            }

            /// <summary>
            /// 获取产品列表
            /// </summary>
            /// <returns></returns>
            internal string GetProductPage(int AdminID)
            {
                PagerInfo Pager = JobRequest.GetRequestPager();           //分页
                int count = 0;

                // Unlike the news page, product paging takes no type filter, only the pager.
                List<ProductInfo> list = ProductDAL.FindPage(Pager, out count);

                dynamic result = new ExpandoObject();
                result.List = list;
                result.Count = count;

                return GetSuccess("获取成功", result);
            }

            /// <summary>
            /// 保存产品
            /// </summary>
            /// <returns></returns>
            internal string SaveProduct(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");                //编号
                string Num = JobRequest.GetRequestString("Num");    //编码
                string Name = JobRequest.GetRequestString("Name");    //名字
                string Img = JobRequest.GetRequestString("Img");        //图片
                string Imgs = JobRequest.GetRequestString("Imgs");        //图片
                // Both prices are read as decimals, so money values are not rounded through
                // floating point here.
                decimal MarketMoney = JobRequest.GetRequestDecimal("MarketMoney"); //原价
                decimal Coin = JobRequest.GetRequestDecimal("Coin"); //USDT
                string Unit = JobRequest.GetRequestString("Unit");    //单位
                int InventoryCount = JobRequest.GetRequestInt("InventoryCount");    //库存
                // The editor type is stored as the posted number, and Context is not checked
                // against it.
                int ContextType = JobRequest.GetRequestInt("ContextType");      //编辑器类型 MD或富文本
                string Imgtext = JobRequest.GetRequestString("Imgtext");
                // As with news, the product body passes through ReplaceContent before it is saved.
                string Context = ReplaceContent(JobRequest.GetRequestString("Context"));    //内容
                int ClickCount = JobRequest.GetRequestInt("ClickCount");//浏览量
                int Sort = JobRequest.GetRequestInt("Sort");            //排序
                int Source = JobRequest.GetRequestInt("Source");  //1新闻 2图片,  3菜单


                // The domain prefix is removed from all three image fields. Because Replace
                // removes every occurrence, an Imgs value that holds several paths loses the
                // prefix on each of them.
                Img = Img.Replace(Common.Domain, "");
                Imgs = Imgs.Replace(Common.Domain, "");
                Imgtext = Imgtext.Replace(Common.Domain, "");
                int result = 0;
                // CreateDate is set to now for both new and edited products, as in SaveNews.
                ProductInfo info = new ProductInfo
                {
                    ID = ID,
                    Num = Num,
                    Name = Name,
                    Img = Img,
                    Imgs = Imgs,
                    Unit = Unit,
                    Coin = Coin,
                    MarketMoney = MarketMoney,
                    InventoryCount = InventoryCount,
                    ClickCount = ClickCount,
                    Sort = Sort,
                    ContextType = ContextType,
                    Imgtext = Imgtext,
                    Context = Context,
                    CreateDate = DateTime.Now,
                };

                // A product is inserted when ID is 0 and edited otherwise, and only a result
                // greater than 0 is reported as saved.
                if (ID == 0)
                {
                    result = ProductDAL.Save(info);
                }
                else
                {
                    result = ProductDAL.Edit(info);
                }
                if (result > 0)
                {
                    return GetSuccess("保存成功", result);
                }
                return GetFaild("保存失败");
            }

            /// <summary>
            /// 删除产品
            /// </summary>
            /// <returns></returns>
            internal string DeleteProducts(int AdminID)
            {
                string IDs = JobRequest.GetRequestString("IDs");        //编号
                int Source = JobRequest.GetRequestInt("Source");  //1新闻 2图片,  3菜单
                // Product rows are removed by the posted IDs string from the product table.
                bool result = CommonDAL.DeleteByIDs(IDs, "[m_product]");
                if (result)
                {
                    return GetSuccess("删除成功", "");
                }
                return GetFaild("删除失败");

            }


            /// <summary>
            /// 获取new分类列表
            /// </summary>
            /// <returns></returns>
            internal string GetNewsTypePage(int AdminID)
            {
                PagerInfo Pager = JobRequest.GetRequestPager();           //分页
                int count = 0;

                // News types are returned page by page with a total count, in the same shape as
                // the other list methods.
                List<NewsTypeInfo> list = NewsTypeDAL.FindPage(Pager, out count);

                dynamic result = new ExpandoObject();
                result.List = list;
                result.Count = count;

                return GetSuccess("获取成功", result);
            }

            /// <summary>
            /// 保存new分类
            /// </summary>
            /// <returns></returns>
            internal string SaveNewsType(int AdminID)
            {
                int ID = JobRequest.GetRequestInt("ID");    //编号
                string Name = JobRequest.GetRequestString("Name");    //名字
                int Sort = JobRequest.GetRequestInt("Sort");    //排序
                int Source = JobRequest.GetRequestInt("Source");  //1新闻 2图片,  3菜单

                int result = 0;
                NewsTypeInfo info = new NewsTypeInfo
                {
                    ID = ID,
                    Name = Name,
                    Sort = Sort
                };
                // Saving a news type follows the same rule as the other saves: ID 0 inserts and
                // any other ID updates through NewsTypeDAL.Update.
                if (ID == 0)
                {
                    result = NewsTypeDAL.Save(info);
                }
                else
                {
                    result = NewsTypeDAL.Update(info);
                }
                if (result > 0)
                {
                    return GetSuccess("保存成功", result);
                }
                return GetFaild("保存失败");
            }

            /// <summary>
            /// 删除new分类
            /// </summary>
            /// <returns></returns>
            internal string DeleteNewsTypes(int AdminID)
            {
                string IDs = JobRequest.GetRequestString("IDs");                //编号
                int Source = JobRequest.GetRequestInt("Source");  //1新闻 2图片,  3菜单
                // Only rows in the news type table are deleted here, and news that refer to those
                // types are not touched by this call.
                bool result = CommonDAL.DeleteByIDs(IDs, "[m_news_type]");
                if (result)
                {
                    return GetSuccess("删除成功", "");
                }
                return GetFaild("删除失败");
            }
        }
    }
}
