// Example of the CMSWebDBCMS library: stores one 帳號 record through CMS.Record and reads it
// back, on the SQLite file that the "CMS" connection string in App.config names.
using System;
using System.Configuration;
using CMSWeb.DB.CMS;
using Mono.Data.Sqlite;

static class Program
{
	static void Main()
	{
		// A fresh table from the record class's columns.
		string cs = ConfigurationManager.ConnectionStrings["CMS"].ConnectionString;
		using (var conn = new SqliteConnection(cs))
		{
			conn.Open();
			var cmd = conn.CreateCommand();
			cmd.CommandText = @"DROP TABLE IF EXISTS [帳號];
CREATE TABLE [帳號] ([帳號_ID] INTEGER PRIMARY KEY AUTOINCREMENT, [帳號] NVARCHAR(50), [密碼] NVARCHAR(50),
  [姓名] NVARCHAR(50), [角色權限_ID] INT NOT NULL, [有效碼] INT, [最後修改資料帳戶] NVARCHAR(50), [最後修改資料時間] DATETIME);";
			cmd.ExecuteNonQuery();
		}

		var account = new 帳號
		{
			_帳號 = "demo", 密碼 = "-", 姓名 = "示範帳號", 角色權限_ID = 2, 有效碼 = 1,
			最後修改資料帳戶 = "example", 最後修改資料時間 = new DateTime(2024, 5, 6, 7, 8, 9)
		};
		account.SaveAsync().Wait();

		帳號 back = 帳號.SingleOrDefaultAsync(account.帳號_ID).Result;
		Console.WriteLine("帳號_ID={0} 帳號={1} 姓名={2} 角色權限_ID={3} 有效碼={4} 最後修改資料時間={5:yyyy-MM-dd HH:mm:ss}",
			back.帳號_ID, back._帳號, back.姓名, back.角色權限_ID, back.有效碼, back.最後修改資料時間);
		Console.WriteLine("rows named demo: {0}", 帳號.FetchAsync("WHERE [帳號] = @0", "demo").Result.Count);
	}
}
