// Stand-in for the program's web service, whose server cannot be had here. It runs in-process and keeps
// its tenders and followed kinds in one DataSet, written with its schema to Bidding.xml beside the
// program after each change, so accounts started one after another share the same data.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace Melvaria
{
    public class BiddingService
    {
        readonly string DataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bidding.xml");
        readonly DataSet Data = new DataSet("BiddingData");

        public BiddingService()
        {
            if (File.Exists(DataFile))
            {
                Data.ReadXml(DataFile, XmlReadMode.ReadSchema);
                return;
            }
            DataTable cBid = Data.Tables.Add("Bidding");
            cBid.Columns.Add("BidID");
            cBid.Columns.Add("BidKind");
            cBid.Columns.Add("BidName");
            cBid.Columns.Add("BidEndDate", typeof(DateTime));
            cBid.Columns.Add("PublishDate", typeof(DateTime));
            cBid.Columns.Add("PublishMelvaria");
            cBid.Columns.Add("CompanyMelvaria");
            cBid.Columns.Add("State");
            cBid.PrimaryKey = new[] { cBid.Columns["BidID"] };
            DataTable cFocus = Data.Tables.Add("BiddingFocus");
            cFocus.Columns.Add("ID");
            cFocus.Columns.Add("Melvaria");
            cFocus.Columns.Add("FocusKind");
            cFocus.PrimaryKey = new[] { cFocus.Columns["ID"] };
        }

        /// <summary>
        /// Published tenders; where the account or its company follows kinds, only those kinds.
        /// </summary>
        public DataSet BiddingListAll(string melvaria, int page, int pageSize, out int count)
        {
            var cKinds = new List<string>();
            foreach (DataRow row in BiddingFocusList(melvaria).Tables[0].Rows)
            {
                cKinds.Add((string)row["FocusKind"]);
            }
            return ListPage(row => (string)row["State"] == "4" && (cKinds.Count == 0 || cKinds.Contains((string)row["BidKind"])), page, pageSize, out count);
        }

        public DataSet BiddingListSelf(string melvaria, int page, int pageSize, out int count)
        {
            return ListPage(row => (string)row["PublishMelvaria"] == melvaria, page, pageSize, out count);
        }

        public DataSet BiddingListCompanyForCheck(string companyMelvaria, int page, int pageSize, out int count)
        {
            return ListPage(row => (string)row["CompanyMelvaria"] == companyMelvaria, page, pageSize, out count);
        }

        /// <summary>
        /// Tenders in state "2" or higher, those that passed their company once.
        /// </summary>
        public DataSet BiddingListAllForCheck(int page, int pageSize, out int count)
        {
            return ListPage(row => string.CompareOrdinal((string)row["State"], "2") >= 0, page, pageSize, out count);
        }

        public DataSet BiddingGet(string bidId)
        {
            return ListPage(row => (string)row["BidID"] == bidId, 1, 1, out int count);
        }

        public string BiddingAdd(string publishMelvaria, string companyMelvaria, string kind, string name, DateTime endDate)
        {
            string cId = Guid.NewGuid().ToString();
            Data.Tables["Bidding"].Rows.Add(cId, kind, name, endDate, DateTime.Now, publishMelvaria, companyMelvaria, "0");
            Save();
            return cId;
        }

        public void BiddingUpdate(string bidId, string kind, string name, DateTime endDate)
        {
            DataRow row = Data.Tables["Bidding"].Rows.Find(bidId);
            row["BidKind"] = kind;
            row["BidName"] = name;
            row["BidEndDate"] = endDate;
            Save();
        }

        public void BiddingUpdateState(string bidId, string state)
        {
            Data.Tables["Bidding"].Rows.Find(bidId)["State"] = state;
            Save();
        }

        public void BiddingDel(string bidId)
        {
            Data.Tables["Bidding"].Rows.Remove(Data.Tables["Bidding"].Rows.Find(bidId));
            Save();
        }

        /// <summary>
        /// The account's own kinds with FocusType "1", its company's with "0".
        /// </summary>
        public DataSet BiddingFocusList(string melvaria)
        {
            string cCompany = melvaria.Substring(melvaria.IndexOf('@') + 1);
            DataTable cTable = new DataTable("BiddingFocus");
            cTable.Columns.Add("ID");
            cTable.Columns.Add("FocusKind");
            cTable.Columns.Add("FocusType");
            foreach (DataRow row in Data.Tables["BiddingFocus"].Rows)
            {
                if ((string)row["Melvaria"] == melvaria || (string)row["Melvaria"] == cCompany)
                {
                    cTable.Rows.Add(row["ID"], row["FocusKind"], (string)row["Melvaria"] == melvaria ? "1" : "0");
                }
            }
            DataSet ds = new DataSet();
            ds.Tables.Add(cTable);
            return ds;
        }

        public string BiddingFocusAdd(string melvaria, string kind)
        {
            string cId = Guid.NewGuid().ToString();
            Data.Tables["BiddingFocus"].Rows.Add(cId, melvaria, kind);
            Save();
            return cId;
        }

        public void BiddingFocusDelete(string id)
        {
            Data.Tables["BiddingFocus"].Rows.Remove(Data.Tables["BiddingFocus"].Rows.Find(id));
            Save();
        }

        /// <summary>
        /// The matching tenders, newest PublishDate first: page (from 1) of pageSize rows as the first
        /// table, and count, the number of all matching rows.
        /// </summary>
        private DataSet ListPage(Predicate<DataRow> match, int page, int pageSize, out int count)
        {
            DataTable cTable = Data.Tables["Bidding"].Clone();
            count = 0;
            foreach (DataRowView row in new DataView(Data.Tables["Bidding"], "", "PublishDate DESC", DataViewRowState.CurrentRows))
            {
                if (match(row.Row) && count++ >= (page - 1) * pageSize && cTable.Rows.Count < pageSize)
                {
                    cTable.ImportRow(row.Row);
                }
            }
            DataSet ds = new DataSet();
            ds.Tables.Add(cTable);
            return ds;
        }

        private void Save()
        {
            Data.WriteXml(DataFile, XmlWriteMode.WriteSchema);
        }
    }
}
