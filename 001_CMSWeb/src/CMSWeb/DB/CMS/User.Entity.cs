/*
 * Maps the User table to an entity keyed by User_ID; with ExplicitColumns only the properties
 * marked [Column] are mapped. Each setter stores the value and then reports its column name to
 * MarkColumnModified, which records it only once OnLoaded has enabled tracking.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using AsyncPoco;
using AsyncPoco.Attributes.Display;
using AsyncPoco.Attributes.Special;
using Bamboo.BSTL;


namespace CMSWeb.DB.CMS
{
	[TableName("User")]
	[PrimaryKey("User_ID")]
	[ExplicitColumns]
	public partial class User : CMS.Record<User>  
	{
		#region Fields

		private int _User_ID;
		/// <summary>
		/// An int key defaults to 0, which IsPKAssigned reads as not assigned.
		/// </summary>
		[Column] public int User_ID
		{
			get { return _User_ID; }
			set { _User_ID = value; MarkColumnModified("User_ID"); }
		}

		private string _Account;
		[Column] [AsyncPoco.MaxLength("256")] public string Account
		{
			get { return _Account; }
			set { _Account = value; MarkColumnModified("Account"); }
		}

		private string _Password;
		[Column] [AsyncPoco.MaxLength("256")] public string Password
		{
			get { return _Password; }
			set { _Password = value; MarkColumnModified("Password"); }
		}

		private string _Name;
		[Column] [AsyncPoco.MaxLength("256")] public string Name
		{
			get { return _Name; }
			set { _Name = value; MarkColumnModified("Name"); }
		}

		private int? _role_ID;
		[Column] public int? role_ID
		{
			get { return _role_ID; }
			set { _role_ID = value; MarkColumnModified("role_ID"); }
		}

		private int? _Online;
		[Column] public int? Online
		{
			get { return _Online; }
			set { _Online = value; MarkColumnModified("Online"); }
		}

		private string _ModifyUser;
		[Column] [AsyncPoco.MaxLength("256")] public string ModifyUser
		{
			get { return _ModifyUser; }
			set { _ModifyUser = value; MarkColumnModified("ModifyUser"); }
		}

		private DateTime _ModifyTime;
		/// <summary>
		/// Non-nullable, so an unset value stays DateTime.MinValue and is sent as that value by a
		/// full update or insert.
		/// </summary>
		[Column] public DateTime ModifyTime
		{
			get { return _ModifyTime; }
			set { _ModifyTime = value; MarkColumnModified("ModifyTime"); }
		}

		#endregion
	}
}
