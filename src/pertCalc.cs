/*
 * Computes the earliest start time of each activity in a network given as parallel arrays of
 * from-node names, to-node names and costs. ichiren first gives every node name an index: the
 * dummy start is index 0 and the dummy end is the last index. pert then raises node start times
 * repeatedly until they stop changing, and drops rows leaving the dummy start. It stores each
 * remaining row's from-node start time in fTime and returns the rows sorted by fTime, then by
 * from-node name descending.
 */
using System;
using System.Collections;
namespace JobOrdering2
{
    public class NameComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            // The arguments are compared in swapped order, so sorting gives descending fNodeSt.
            pert_STR xx = (pert_STR)x;
            pert_STR yy = (pert_STR)y;
            //降順
            return yy.fNodeSt.CompareTo(xx.fNodeSt);
        }
    }
    public class NameComparerL : IComparer
    {
        public int Compare(object x, object y)
        {
            // Unlike NameComparer, the order here is ascending, and it is by tNodeSt.
            pert_STR xx = (pert_STR)x;
            pert_STR yy = (pert_STR)y;
            //昇順
            return xx.tNodeSt.CompareTo(yy.tNodeSt);
        }
    }
    public class StageComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            pert_STR xx = (pert_STR)x;
            pert_STR yy = (pert_STR)y;
            // Subtraction gives ascending fTime order: 3 against 7 returns -4, so the row with
            // fTime 3 comes first.
            return xx.fTime - yy.fTime;
        }
    }

    public class pertCalc
    {
        /// <summary>
        /// fNode, tNode and cost must each hold at least dataCnt entries. maxStage is only ever
        /// raised, so the caller's starting value acts as a lower bound.
        /// </summary>
        public void pert(int dataCnt,string dummyStartName,string dummyEndName ,ref string[] fNode, ref string[] tNode, ref int[] cost, out pert_STR[] pert, ref int maxStage)
        {
            //結果格納用（template）
            pert =new pert_STR[dataCnt];
            int i;
            for (i= 0;i<dataCnt;i++)
            {
                pert[i ].Stage = 0;
                pert[i ].fNode = -1;
                pert[i ].tNode = -1;
                pert[i ].fNodeSt = "";
                pert[i ].tNodeSt = "";
                pert[i ].fTime = 0;
                pert[i ].lTime = 0;
            }

            //ネットワーク用一連番号作成
            int nCnt = 0;
            // On return nCnt counts the dummy start, the distinct from-node names and the dummy
            // end, and stTime is sized to match.
            ichiren(dataCnt ,dummyStartName, dummyEndName, ref fNode , ref tNode , ref pert , ref nCnt );
            //開始時刻を求める
            int[] stTime = new int[nCnt];
            for (i= 0;i<nCnt;i++)
            {
                stTime[i] = 0;
            }
            bool changed;
            int g;//始まりノード
            int h;//終わりノード
            int j;//終わりノードの開始時刻
            // Each pass pushes every row's to-node start up to its from-node start plus cost. The
            // loop stops after a pass that changes nothing. With rows A→B cost 3 then B→C cost 2,
            // one pass sets B=3 and C=5, and a second pass confirms both.
            do
            {
                changed = false;
                for (i=0;i<dataCnt;i++)
                {
                    g = pert[i ].fNode ;
                    h= pert[i ].tNode ;
                    j = stTime[g] + cost[ i];
                    if (j > stTime[h])
                    {
                        stTime[h] = j;
                        changed = true;
                    }
                }
            }while ( changed);
            //Dummy行削除
            int kC = 0;
            // Kept rows are copied down in their original order. The write index kC-1 never passes
            // i, so rows not yet read are never overwritten.
            for (i=0;i<dataCnt;i++)
            {
                if ( pert[i ].fNode !=0)
                {
                    kC ++;
                    pert [kC -1].Stage = pert[i ].Stage;
                    pert[kC-1].fNode = pert[i].fNode;
                    pert[kC-1].tNode = pert[i].tNode;
                    pert[kC-1].fNodeSt = pert[i].fNodeSt;
                    pert[kC-1].tNodeSt = pert[i].tNodeSt;
                    pert[kC-1].fTime = pert[i].fTime;
                    pert[kC-1].lTime = pert[i].lTime;
                }
            }
            System.Array.Resize(ref pert, kC);
            //ネットワークデータに開始時刻セット
            for (i=0;i<kC;i++)
            {
                // fTime becomes the row's from-node start time, and maxStage tracks the largest
                // such value.
                pert[i ].fTime = stTime[pert[i].fNode];
                if (maxStage < stTime[pert[i].fNode])
                {
                    maxStage = stTime[pert[i].fNode];
                }
            }
            IComparer    comp = new NameComparer() ;
            System.Array.Sort(pert,comp);
            IComparer    comp1 = new StageComparer() ;
            // Array.Sort is not stable, so the name order is repeated as a tie-break inside this
            // comparison for rows with equal fTime.
            System.Array.Sort(pert, (x, y) => comp1.Compare(x, y) != 0 ? comp1.Compare(x, y) : comp.Compare(x, y));

        }

        /// <summary>
        /// Builds the name list wNode and then writes each row's node indices and names into pert.
        /// </summary>
        private void ichiren(int dataCnt, string dummyStartName   ,string dummyEndName ,ref string[] fNode, ref string[] tNode
            ,ref pert_STR [] pert,ref int nCnt   )
        {
            // At most dataCnt distinct from-nodes plus the two dummies are stored.
            string[] wNode = new string[dataCnt + 2];
            wNode[0] = dummyStartName ;
            bool found;
            int wCnt  =1 ;
            for (int i= 0;i<dataCnt ;i++)
            {
                found = false;
                // The search covers entries 0 to wCnt-1, including the dummy start, so that name
                // is never added twice.
                for (int j = 1; j <= wCnt; j++)
                {
                    if (fNode[i]  == wNode[j-1] )
                    {
                        found = true;
                        break ;
                    }
                }
                if (found==false)
                {
                    wCnt ++;
                    wNode[wCnt-1 ] = fNode[i];
                }
            }
            // For fNode {S,A,A,B} with dummy start S and dummy end E, wNode becomes S,A,B,E and
            // nCnt is 4.
            nCnt = wCnt + 1;
            wNode[nCnt-1] = dummyEndName ;

            // A name that matches no wNode entry keeps the -1 index and the empty name from the
            // template.
            for (int j= 0;j<dataCnt ;j++)
            {
                for (int i = 0; i < nCnt; i++)
                {
                    if (fNode[j] == wNode[i])
                    {
                        pert[j  ].fNode  = i ;
                        pert[j  ].fNodeSt   = wNode[i];
                    }
                    if (tNode[j] == wNode[i])
                    {
                        pert[j  ].tNode  = i ;
                        pert[j  ].tNodeSt   = wNode[i];
                    }
                }
            }
        }

        /// <summary>
        /// Orders by Fomula, then by ALTI. If comparing throws, for example because obj is not a
        /// CSV, it reports equal.
        /// </summary>
        protected internal struct CSV :IComparable 
        {
            internal int Fomula;
            internal string  ALTI;
            internal CSV(int Fomula,string ALTI)
            {
                this.Fomula = Fomula;
                this.ALTI = ALTI;
            }
            public int CompareTo(object obj)
            {
                int num=0;
                try
                {
                    CSV info = (CSV)obj;
                    num=Fomula.CompareTo(info.Fomula);
                    if(num==0)
                        num = ALTI.CompareTo(info.ALTI);
                    return num;
                }
                catch
                {
                    return 0;
                }
            }
        }

    }

    /// <summary>
    /// One network row. In the shown code, Stage and lTime are only set to zero or copied.
    /// </summary>
    public struct pert_STR
    {
        //エレメント（list）
        public int Stage;
        public int fNode;
        public int tNode;
        public string fNodeSt;
        public string tNodeSt;
        public int fTime;
        public int lTime;
    }

}
