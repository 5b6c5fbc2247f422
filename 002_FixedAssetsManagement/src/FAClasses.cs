/**
 * This file is part of FixedAssets module;
 * */
using System;
using System.Linq;
using System.Web;
using AISWebCommon;
using System.Data.Common;
using System.Data;
using System.Web.UI.WebControls;
namespace FixedAssetsManagement
{
    /// <summary>
    /// Holds one row of ERP_FA_FixedAssets. FillData loads the properties by code, SaveData writes
    /// them back, and the static methods return DataTables for lists and summaries.
    /// </summary>
    public class clsFixedAssets
    {
        #region Properties
        private string fCODE;
        private string fDescription;
        private string fICODE;
        private string fModelNo;
        private string fSERIALTAG;
        private string fMake;
        private string fBatchNo;
        private string fOurTag;
        private string fLocation;
        private string fCurrLocCode;
        private double fCost;
        private double fLifeInYear;
        private double fCostAfterLife;
        /// <summary>
        /// Nullable so a NULL costing date survives a round trip: FillData sets null on DBNull and
        /// SaveData writes the value as is.
        /// </summary>
        private DateTime? fCostingDate;
        private string fLocationChangeReason;

        public string CODE
        {
            get { return fCODE; }
            set { fCODE = value; }
        }
        public string Description
        {
            get { return fDescription; }
            set { fDescription = value; }
        }
        public string ICODE
        {
            get { return fICODE; }
            set { fICODE = value; }
        }
        public string ModelNo
        {
            get { return fModelNo; }
            set { fModelNo = value; }
        }
        public string SERIALTAG
        {
            get { return fSERIALTAG; }
            set { fSERIALTAG = value; }
        }
        public string Make
        {
            get { return fMake; }
            set { fMake = value; }
        }
        public string BatchNo
        {
            get { return fBatchNo; }
            set { fBatchNo = value; }
        }
        public string OurTag
        {
            get { return fOurTag; }
            set { fOurTag = value; }
        }
        public string Location
        {
            get { return fLocation; }
            set { fLocation = value; }
        }
        public string CurrLocCode
        {
            get { return fCurrLocCode; }
            set { fCurrLocCode = value; }
        }
        public double Cost
        {
            get { return fCost; }
            set { fCost = value; }
        }
        public double LifeInYear
        {
            get { return fLifeInYear; }
            set { fLifeInYear = value; }
        }
        public double CostAfterLife
        {
            get { return fCostAfterLife; }
            set { fCostAfterLife = value; }
        }
        public DateTime? CostingDate
        {
            get { return fCostingDate; }
            set { fCostingDate = value; }
        }
        public string LocationChangeReason
        {
            get { return fLocationChangeReason; }
            set { fLocationChangeReason = value; }
        }
        #endregion Properties

        /// <summary>
        /// The code has its single quotes doubled and null becomes an empty string. The left outer
        /// join still returns an asset whose location code has no match. When no row is found,
        /// every property keeps its previous value.
        /// </summary>
        public void FillData(string pCode, DbConnection conn, DbTransaction trans)
        {
            String qry;
            DataTable dt;

            qry = "Select ERP_FA_FixedAssets.* ,ERP_FA_LocationMasterNew.locname  as Location from ERP_FA_FixedAssets left outer join ERP_FA_LocationMasterNew on ERP_FA_FixedAssets.currloccode = ERP_FA_LocationMasterNew.acode  where Code='" + (pCode ?? "").Replace("'", "''") + "'";
            dt = Common.GetTable(qry, "ERP_FA_FixedAssets", conn, trans, 1);
            if (dt != null && dt.Rows.Count > 0)
            {
                CODE = Common.MyCStr(dt.Rows[0]["Code"]);
                Description = Common.MyCStr(dt.Rows[0]["Description"]);
                ICODE = Common.MyCStr(dt.Rows[0]["ICode"]);
                ModelNo = Common.MyCStr(dt.Rows[0]["ModelNo"]);
                SERIALTAG = Common.MyCStr(dt.Rows[0]["SERIAL"]);
                Make = Common.MyCStr(dt.Rows[0]["Make"]);
                BatchNo = Common.MyCStr(dt.Rows[0]["BatchNo"]);
                OurTag = Common.MyCStr(dt.Rows[0]["OurSNO"]);
                Location = Common.MyCStr(dt.Rows[0]["Location"]);
                Cost = Common.MyCDbl(dt.Rows[0]["FACost"]);
                CostAfterLife = Common.MyCDbl(dt.Rows[0]["AfterLifeCost"]);
                LifeInYear = Common.MyCDbl(dt.Rows[0]["FALife"]);
                CurrLocCode = Common.MyCStr(dt.Rows[0]["CurrLocCode"]);
                // Checked against DBNull first so a missing date becomes null instead of going
                // through Common.MyCDate.
                if (dt.Rows[0]["CostingDate"]==DBNull.Value)
                {
                    CostingDate = null;
                }
                else
                {
                    CostingDate = Common.MyCDate(dt.Rows[0]["CostingDate"]);
                }
                
                
            }
         }
        /// <summary>
        /// An empty CODE gets a new one whatever isNew says. The highest code matching 'FA0%' is
        /// passed to Common.incval, seeded with "FA000000" when none exists. Codes are compared as
        /// strings, so the sequence relies on their fixed width.
        /// </summary>
        public Boolean SaveData(Boolean isNew, DbConnection conn, DbTransaction trans)
        {
            String qry;
            DataTable dt;
            ColumnDataCollection ColDatas;
            String prevLoc="";


            if (Common.MyLen(CODE) == 0)
            {
                qry = "Select Max(Code) as NewCode from ERP_FA_FixedAssets where Code like 'FA0%'";
                dt = Common.GetTable(qry, "ERP_FA_FixedAssets", conn, trans, 1);
                CODE = Common.MyCStr(dt.Rows[0]["NewCode"]);
                if (Common.MyLen(CODE) == 0)
                {
                    CODE = "FA000000";
                }
                CODE = Common.incval(CODE);
            }
            else
            {
                dt = Common.GetTable("Select CURRLOC From ERP_FA_FixedAssets where Code='" + (CODE ?? "").Replace("'", "''") + "'", "ERP_FA_FixedAssets", conn, trans, 1);
                if (dt != null && dt.Rows.Count > 0)
                {
                    prevLoc = Common.MyCStr(dt.Rows[0]["CURRLOC"]);
                }
            }
            ColDatas = new ColumnDataCollection();
            // Empty optional strings are stored as NULL rather than empty text; Description is
            // written exactly as set.
            ColDatas.Add("ICODE", Common.MyLen(ICODE) > 0 ? ICODE : null);
            ColDatas.Add("Description", Description);
            ColDatas.Add("ModelNo", Common.MyLen(ModelNo) > 0 ? ModelNo : null);
            ColDatas.Add("SERIAL", Common.MyLen(SERIALTAG) > 0 ? SERIALTAG : null);
            ColDatas.Add("Make", Common.MyLen(Make) > 0 ? Make : null);
            ColDatas.Add("BatchNo", Common.MyLen(BatchNo) > 0 ? BatchNo : null);
            ColDatas.Add("OurSNO", Common.MyLen(OurTag) > 0 ? OurTag : null);
            ColDatas.Add("CurrLocCode", Common.MyLen(CurrLocCode) > 0 ? CurrLocCode : null);
            ColDatas.Add("FACost", Cost);
            ColDatas.Add("FALife", LifeInYear);
            ColDatas.Add("AfterLifeCost", CostAfterLife);
            ColDatas.Add("CostingDate", CostingDate);
            // CODE is added as a column only on insert; an update instead uses it, quote-escaped,
            // as the WHERE condition.
            if (isNew == true)
            {
                ColDatas.Add("CODE", CODE);
                Common.UpdateTable("ERP_FA_FixedAssets", ColDatas, AisUpdateTableType.Insert, "", conn, trans);
                
            }
            else
            {
                Common.UpdateTable("ERP_FA_FixedAssets", ColDatas, AisUpdateTableType.Update, "CODE='"+(CODE ?? "").Replace("'", "''")+"'", conn, trans);
            }

            // There is no false path: the method returns true whenever it returns.
            return true;
        }
        public static DataTable GetAllAsset(DbConnection conn, DbTransaction trans)
        {
            String qry;
            qry = "Select Code,Description,ICode,ModelNo,SERIAL,Make,BatchNo,OurSNO, FACost,FALife,AfterLifeCost,CostingDate,ERP_FA_LocationMasterNew.locname as Location from ERP_FA_FixedAssets left outer join ERP_FA_LocationMasterNew on ERP_FA_FixedAssets.currloccode = ERP_FA_LocationMasterNew.acode ";
            return Common.GetTable(qry, "ERP_FA_FixedAssets", conn, trans, 1);
        }
        /// <summary>
        /// The query argument is appended verbatim after the join, so the caller supplies any WHERE
        /// or ORDER BY text. On Oracle, lastvendor is the alphabetically greatest vendor name among
        /// the asset's AMCs. Otherwise each AMC becomes "yyyy.mm.dd|name" (style 102, with a null
        /// start date taken as today), so the max picks the latest start date. substring from 12
        /// then drops the 10-character date and the bar.
        /// </summary>
        public static DataTable getQueryforAsset(string query, DbConnection conn, DbTransaction trans = null)
        {
            string qry;
            if (Common.DBType == AisDBType.dbttORACLE)
            {
                qry = "select fa.Code,Description,ICode,ModelNo,SERIAL,Make,BatchNo,OurSNO, FACost,FALife,AfterLifeCost,CostingDate, ERP_FA_LocationMasterNew.locname as Location, (select max(ERP_commoncontacts.Name) from ERP_FA_AMCS left outer join ERP_commoncontacts on ERP_FA_AMCS.VENDOR=ERP_commoncontacts.code where ERP_FA_AMCS.facode=fa.code) as lastvendor  from ERP_FA_FixedAssets fa left outer join ERP_FA_LocationMasterNew  on fa.currloccode = ERP_FA_LocationMasterNew.acode " + query;
            }
            else
            {
                // With no AMC rows the max is NULL, and isnull substitutes 'YYYY.MM.DD|'. That is
                // 11 characters, so substring from 12 yields an empty lastvendor.
                qry = "select fa.Code,Description,ICode,ModelNo,SERIAL,Make,BatchNo,OurSNO, FACost,FALife,AfterLifeCost,CostingDate, ERP_FA_LocationMasterNew.locname as Location, substring( (select isnull( max(convert(varchar(20),isnull(startdate,getdate()),102)+'|' + rtrim(isnull(ERP_commoncontacts.Name,''))),'YYYY.MM.DD|') from ERP_FA_AMCS left outer join ERP_commoncontacts on ERP_FA_AMCS.vendor=ERP_commoncontacts.code  where ERP_FA_AMCS.facode=fa.code),12,100) as lastvendor from ERP_FA_FixedAssets fa left outer join ERP_FA_LocationMasterNew  on fa.currloccode = ERP_FA_LocationMasterNew.acode " + query;
            }
            return Common.GetTable(qry, "ERP_FA_FixedAssets", conn, trans, 1);
        }

        public static DataTable GetDistinctAsset(DbConnection conn, DbTransaction trans = null)
        {
            String qry;
            // Distinct applies to the trimmed icode together with the item name from
            // ERP_Store_ItemMaster.
            qry = "select distinct(LTrim(RTrim(icode))) as icode, name from ERP_FA_FixedAssets left outer join ERP_Store_ItemMaster on ERP_FA_FixedAssets.icode = ERP_Store_ItemMaster.code";
            return Common.GetTable(qry, "ERP_FA_FixedAssets", conn, trans, 1);
        }
        public static DataTable GetStoredItems(DbConnection conn, DbTransaction trans)
        {
            DataTable dt;
            String qry;
            // Lists only store items flagged fixedassets = 1; the name column is built by
            // Common.aisDB_concatenateString from name and Code.
            qry = "select code, " + Common.aisDB_concatenateString("name", "Code", true, "','", "", "", "", "", "","", "", "") + "  as name from  ERP_Store_ItemMaster where fixedassets = 1";
            dt = Common.GetTable(qry, "ERP_Store_ItemMaster", conn, trans, 1);
            return dt;
        }
        public static DataTable GetAssetSummary(DbConnection conn, DbTransaction trans)
        {
            DataTable dt;
            String qry;
            // One row per icode, with max picking one item name. count(icode) skips NULLs, so
            // assets without an icode form a group whose Quantity is 0.
            qry = "select icode,max(ERP_Store_ItemMaster.name) name, count(icode) as Quantity from ERP_FA_FixedAssets left outer join ERP_Store_ItemMaster on ERP_FA_FixedAssets.icode=ERP_Store_ItemMaster.code   group by icode";
            dt = Common.GetTable(qry, "ERP_FA_FixedAssets", conn, trans, 1);
            return dt;
        }
        
    }
    /// <summary>
    /// Location history rows in ERP_FA_LocationTR for one asset (FACODE). A row whose changedate is
    /// NULL is the open entry; updateDate stamps it and SaveLocation inserts the next one.
    /// </summary>
    public class clsLocationTr
    {
        #region
        private DateTime fChangeDate;
        private DateTime fFromDate;
        private string fLocation;
        private string fChangeReason;
        private string fFACODE;
        private string fCODE;

        public DateTime ChangeDate
        {
            get { return fChangeDate; }
            set { fChangeDate = value; }
        }
        public DateTime FromDate
        {
            get { return fFromDate; }
            set { fFromDate = value; }
        }
        public string Location
        {
            get { return fLocation; }
            set { fLocation = value; }
        }
        public string ChangeReason
        {
            get { return fChangeReason; }
            set { fChangeReason = value; }
        }
        public string FACODE
        {
            get { return fFACODE; }
            set { fFACODE = value; }
        }
        public string CODE
        {
            get { return fCODE; }
            set { fCODE = value; }
        }
        #endregion
        /// <summary>
        /// Dates come back as database-formatted strings. Ordering uses the raw fromdate column,
        /// not the text alias, so the newest move comes first by actual date.
        /// </summary>
        public static DataTable getLocationsForAsset(String code, DbConnection conn, DbTransaction trans)
        {
            string qry;
            qry = "select code, " + Common.GetDBDateStringInFormat("ERP_FA_LocationTR.fromdate ", Common.AISWebDateFormat.DDMMMM) + " as frmdate," + Common.GetDBDateStringInFormat("ERP_FA_LocationTR.changedate ", Common.AISWebDateFormat.DDMMMM) + " as changedate, ERP_FA_LocationMasterNew.locname as location from  ERP_FA_LocationTR left outer join ERP_FA_LocationMasterNew on ERP_FA_LocationTR.location = ERP_FA_LocationMasterNew.acode where facode = '" + (code ?? "").Replace("'", "''") + "' order by fromdate desc";
            return Common.GetTable(qry, "ERP_FA_LocationTR", conn, trans, 1);
        }
        public Boolean SaveLocation(DbConnection conn, DbTransaction trans)
        {
            String qry;
            DataTable dt;
            ColumnDataCollection ColumnDatas;

            // Same numbering scheme as asset codes, with 'TR0%' codes and a 15-character seed. The
            // aggregate returns a row even for an empty table, so Rows[0] exists, and the length
            // check supplies the seed.
            qry = "Select Max(Code) as NewCode from ERP_FA_LocationTR where Code like 'TR0%'";
            dt = Common.GetTable(qry, "ERP_FA_LocationTR", conn, trans, 1);
            CODE = Common.MyCStr(dt.Rows[0]["NewCode"]);
            if (Common.MyLen(CODE) == 0)
            {
                CODE = "TR0000000000000";
            }
            CODE = Common.incval(CODE);
            

            // SaveLocation writes no changedate. If that column stays NULL, an updateDate call
            // made afterwards would also stamp this new row, so updateDate belongs before
            // SaveLocation.
            ColumnDatas = new ColumnDataCollection();
            ColumnDatas.Add("CODE",CODE);
            ColumnDatas.Add("FACODE", Common.MyLen(FACODE) > 0 ? FACODE : null);
            ColumnDatas.Add("Location", Common.MyLen(Location) > 0 ? Location : null);
            ColumnDatas.Add("ChangeReason", Common.MyLen(ChangeReason) > 0 ? ChangeReason : null);
            ColumnDatas.Add("FromDate", FromDate);
            Common.UpdateTable("ERP_FA_LocationTR", ColumnDatas, AisUpdateTableType.Insert,"", conn, trans);
            return true;
        }
        public Boolean updateDate(DbConnection conn, DbTransaction trans)
        {
            ColumnDataCollection ColumnDatas;

            ColumnDatas = new ColumnDataCollection();
            ColumnDatas.Add("changedate", ChangeDate);
            // Every row of this asset with a NULL changedate receives the same ChangeDate; nothing
            // changes when none is open.
            Common.UpdateTable("ERP_FA_LocationTR", ColumnDatas, AisUpdateTableType.Update, "facode = '" + (FACODE ?? "").Replace("'", "''") + "' and changedate is NULL", conn, trans);
            return true;
        }
        public int CountRows(DbConnection conn, DbTransaction trans)
        {
            int count;
            String qry;
            DataTable dt;
            // Loads the asset's full history only to count it; returns 0 for an asset with no
            // moves.
            qry = "select * from ERP_FA_LocationTR where facode = '" + (FACODE ?? "").Replace("'", "''") + "'";
            dt = Common.GetTable(qry, "ERP_FA_LocationTR", conn, trans, 1);
            count = dt.Rows.Count;
            return count;
        }

        

    }
    

}
