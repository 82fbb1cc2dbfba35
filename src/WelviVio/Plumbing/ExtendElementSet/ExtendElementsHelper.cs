/*
 * Lets a user drag a crossing box in a plan view, then shift everything the box captured by one
 * vector, stretching curve-based elements whose ends straddle the box edge instead of moving them
 * whole. SelectAndGroupExtendingElements runs first: it picks the box, collects elements whose
 * bounding boxes meet the box within the view's height band, adds tags whose heads lie inside, and
 * sorts the result into crossing curves, grids, groups, filled regions and elements to move whole.
 * ExtendAndMovePickedElements then takes a caller-supplied vector and uses those lists to stretch
 * crossing walls, lines, pipes and grids, rebuild groups and filled-region boundaries, and move
 * the rest. The picked box and its four flattened corner points are stored in fields by the
 * selection pass and drive every in-box test of the extend pass, so both calls must run in that
 * order on the same instance.
 */
using WelviVio.Revit;
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.UI;

namespace WelviVio.Plumbing.ExtendElementSet
{
    /// <summary>
    /// One instance holds the state of one picked box; the lists are only ever appended to, so each
    /// selection pass adds to whatever the instance already holds.
    /// </summary>
    public class ExtendElementsHelper
    {
        #region 字段

        /// <summary>
        /// 设计框
        /// </summary>
        private PickedBox _pickedBox;

        /// <summary>
        /// 活动文档
        /// </summary>
        private Document _doc;

        /// <summary>
        /// 选择
        /// </summary>
        private Selection _selection;

        /// <summary>
        /// 设计框内的线状对象
        /// </summary>
        private List<Element> _insideCurveElems;

        /// <summary>
        /// 包含对象
        /// </summary>
        private List<Element> _insideElems;

        /// <summary>
        /// 线状视图坐标系的4个点
        /// </summary>
        private List<XYZ> _linePlanePts;

        /// <summary>
        /// 移动实用工具
        /// </summary>
        private HYRotateFamilyInstance _hyRotateFamilyInst;

        /// <summary>
        /// 所有被选择对象
        /// </summary>
        private List<Element> _intersectElems;

        /// <summary>
        /// 线状视图下，选择集相交的线
        /// </summary>
        private List<HYLine> _intersectLines;

        /// <summary>
        /// 线状视图下，内部对象线
        /// </summary>
        private List<HYLine> _insideLines;

        /// <summary>
        /// 整体元素集
        /// </summary>
        private List<Element> _allElems;

        /// <summary>
        /// 选择的组
        /// </summary>
        private List<Group> _groups;

        /// <summary>
        /// 选择的填充区域
        /// </summary>
        private List<FilledRegion> _filledRegions;

        /// <summary>
        /// 操作消息
        /// </summary>
        private string _operateMsg;

        #endregion

        #region 构造函数
        /// <summary>
        /// Every collection starts empty so the Add calls and Count checks in both passes never
        /// meet a null list; the picked box and corner points stay null until
        /// SelectAndGroupExtendingElements sets them.
        /// </summary>
        public ExtendElementsHelper(UIDocument uiDoc)
        {
            _insideCurveElems = new List<Element>();
            _insideElems = new List<Element>();
            _hyRotateFamilyInst = new HYRotateFamilyInstance();
            _intersectElems = new List<Element>();
            _intersectLines = new List<HYLine>();
            _insideLines = new List<HYLine>();
            _allElems = new List<Element>();
            _groups = new List<Group>();
            _filledRegions = new List<FilledRegion>();
            _doc = uiDoc.Document;
            _selection = uiDoc.Selection;
        }

        #endregion

        #region 公开属性

        /// <summary>
        /// 相交对象的集合
        /// </summary>
        public List<Element> IntersectElemList
        {
            // Replacing this list changes what ExtendIntersectElems walks, but not the matching
            // HYLine entries in IntersectElemsLine.
            get { return _intersectElems; }
            set { _intersectElems = value; }
        }

        /// <summary>
        /// 选择对象内部两端端点是线的对象
        /// </summary>
        public List<HYLine> IntersectElemsLine
        {
            // Filled in step with IntersectElemList; each entry runs from the crossing curve's
            // outside end to its inside end, flattened to Z = 0.
            get { return _intersectLines; }
            set { _intersectLines = value; }
        }
        /// <summary>
        /// 选择对象内部两端端点是线的对象
        /// </summary>
        public List<HYLine> InsideElemsLine
        {
            // Built by PrepareForLineDatas from inside curves and from plan outlines of inside
            // family instances.
            get { return _insideLines; }
            set { _insideLines = value; }
        }

        /// <summary>
        /// 选择集
        /// </summary>
        public List<Element> InsideElemList
        {
            // Backed by _allElems, not _insideElems: it holds every element to be moved whole,
            // including curves with neither end in the box and elements without a location.
            // MoveInsideElems moves this list.
            get { return _allElems; }
            set { _allElems = value; }
        }

        /// <summary>
        /// 选择的填充区域
        /// </summary>
        public List<FilledRegion> FilledRegions
        {
            // GroupingElements adds through this property, so assigning a new list before grouping
            // redirects where regions are collected.
            get => _filledRegions;
            set => _filledRegions = value;
        }

        /// <summary>
        /// 操作消息
        /// </summary>
        public string OperateMsg => _operateMsg;

        #endregion

        #region 公开方法

        /// <summary>
        /// 用户选择集
        /// </summary>
        public bool SelectAndGroupExtendingElements()
        {
            //1、选择要延伸的图元并创建组
            IList<Element> allElems = SelectAndCreateGroup();
            // A null result means the active view is not a plan view; OperateMsg then carries the
            // message for the caller.
            if (allElems == null) { return false; }
            //对相交对象进行分组
            GroupingElements(allElems, _pickedBox);

            // The nested checks return false only when all four collections are empty; any single
            // non-empty one, including grids added by SelectGrids, is enough to go on.
            if (IntersectElemList == null || IntersectElemList.Count < 1)
            {
                if (InsideElemList == null || InsideElemList.Count < 1)
                {
                    if (_groups == null || _groups.Count < 1)
                    {
                        if (FilledRegions == null || FilledRegions.Count < 1)
                        {
                            return false;
                        }
                    }
                }
            }

            // Line data is built only after grouping, because it reads the inside curve and
            // point-element lists that GroupingElements fills.
            PrepareForLineDatas();

            return true;
        }

        /// <summary>
        /// 准备线
        /// </summary>
        private void PrepareForLineDatas()
        {
            // Both helpers append to the same _insideLines list, curve elements first.
            PrepareForInsideCurveElemsData();
            PrepareForInsideDevicesData();
        }

        /// <summary>
        /// 内部线
        /// </summary>
        private void PrepareForInsideCurveElemsData()
        {
            // Each inside curve element yields one HYLine between its two endpoints; grids have no
            // LocationCurve, so their curve is read from Grid.Curve.
            if( _insideCurveElems == null || _insideCurveElems.Count < 1 ) { return; }
            foreach (Element elem in _insideCurveElems)
            {
                LocationCurve lCurve = elem.Location as LocationCurve;
                Curve curve = null;

                if(lCurve == null)
                {
                    if (elem is Grid grid)
                    {
                        curve = grid.Curve;
                    }
                }
                else
                {
                    curve = lCurve.Curve;
                }
                
                HYLine line = new HYLine(curve.GetHYEndPoint(0), curve.GetHYEndPoint(1));
                _insideLines.Add(line);
            }
        }

        /// <summary>
        /// 内部族线
        /// </summary>
        private void PrepareForInsideDevicesData()
        {
            // Only family instances contribute outlines; other point-located elements in the list
            // are skipped but are still moved through InsideElemList.
            if (_insideElems == null || _insideElems.Count < 1) { return; }
            foreach (Element item in _insideElems)
            {
                if (!(item is FamilyInstance instance)){ continue; }
                BoundingBoxXYZ box = instance.GetFamilyInstanceBox();

                OperateBoundLines(box);
            }
        }

        /// <summary>
        /// 线
        /// </summary>
        /// <param name="box"></param>
        private void OperateBoundLines(BoundingBoxXYZ box)
        {
            // Both corners are flattened to Z = 0, then lines through the max corner along the box
            // transform's X and Y axes are made unbound. Projecting the min corner onto each line
            // gives the two other corners. For an axis-aligned box with max (4,3) and min (0,0),
            // the X line gives (0,3) and the Y line gives (4,0). The four lines added are the
            // rectangle's edges (4,3)-(0,3), (0,0)-(0,3), (4,3)-(4,0) and (0,0)-(4,0).
            XYZ ptMax = box.Max.SetZToZero();
            XYZ ptMin = box.Min.SetZToZero();
            HYLine line = null;

            Transform tfBox = box.Transform;

            HYLine bxL = new HYLine(ptMax, ptMax.Add(tfBox.BasisX));
            bxL.MakeUnBound();
            XYZ ptXProject = bxL.GetProject(ptMin);
            line = new HYLine(ptMax, ptXProject);
            _insideLines.Add(line);
            line = new HYLine(ptMin, ptXProject);
            _insideLines.Add(line);

            HYLine byL = new HYLine(ptMax, ptMax.Add(tfBox.BasisY));
            byL.MakeUnBound();
            XYZ ptYProject = byL.GetProject(ptMin);
            line = new HYLine(ptMax, ptYProject);
            _insideLines.Add(line);
            line = new HYLine(ptMin, ptYProject);
            _insideLines.Add(line);
        }

        /// <summary>
        /// 计算点pt到平面pl的投影点(pt2)
        /// </summary>
        /// <param name="ptTest"></param>
        /// <param name="pl"></param>
        /// <returns></returns>
        public static XYZ GetProjectPointByPlane(XYZ ptTest, Plane pl)
        {
            // Reflecting the point through the plane and averaging it with its mirror image gives
            // the foot of the perpendicular. For the plane z = 0 and the point (1,2,5), the mirror
            // is (1,2,-5) and the midpoint is (1,2,0).
            Transform tf = Transform.CreateReflection(pl);
            XYZ ptRef = tf.OfPoint(ptTest);
            ptRef = (ptTest + ptRef) / 2.0; // 投影点
            return ptRef;
        }

        #endregion

        #region 私有方法


        #region 各种区分选择集

        /// <summary>
        /// 选择并对选择的图元进行分组
        /// </summary>
        private IList<Element> SelectAndCreateGroup()
        {
            // Clearing first means that, after grouping, the selection shows only what this pass
            // added.
            _selection.ClearSelection();
            //选择一个设计框
            _pickedBox = _selection.PickBox(PickBoxStyle.Crossing, "请选择一个设计框，用于选择和延伸图元。");

            // The returned pair is [bottom, top] elevation; it is null for any view that is not a
            // ViewPlan, which ends the pass.
            double[] viewCutArr = GetViewCutArr(_doc.ActiveView);
            if (viewCutArr == null)
            {
                _operateMsg = "您选择的不是平面图！";
                return null;
            }

            // The outline uses the box's XY extent and the view's bottom-to-cut-plane height, so
            // the bounding-box filter finds elements at any height inside that band.
            Outline outline = CreatePlanePickedOutline(viewCutArr, _pickedBox.Max, _pickedBox.Min);
            BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(outline);
            // The collector is limited to elements visible in the active view.
            IList<Element> elemsPicked = new FilteredElementCollector(_doc, _doc.ActiveView.Id).WherePasses(filter).ToElements();

            //标记
            IList<Element> tagsList = new FilteredElementCollector(_doc, _doc.ActiveView.Id).OfClass(typeof(IndependentTag)).ToElements();
            // Tags are tested by head position, not by bounding box. Outline.Contains checks all
            // three axes with a 1e-7 tolerance, so the head must also lie in the height band. The
            // Contains check on the list keeps a tag from being added twice.
            foreach (Element item in tagsList)
            {
                if (item is IndependentTag thisTag)
                {
                    if (outline.Contains(thisTag.TagHeadPosition, 0.0000001) == true && !elemsPicked.Contains(item))
                    {
                        elemsPicked.Add(item);
                    }
                }
            }

            return elemsPicked;
        }

        /// <summary>
        /// 添加轴网
        /// </summary>
        private void SelectGrids()
        {
            // Grids are classified here rather than in the main loop, which skips them. A grid
            // with neither endpoint in the box returns -1 and is ignored entirely, even if it
            // passes through the box.
            IList<Element> gridsList = new FilteredElementCollector(_doc, _doc.ActiveView.Id).OfCategory(BuiltInCategory.OST_Grids).ToElements();
            if (gridsList == null || gridsList.Count < 1) { return; }
            
            foreach (Element item in gridsList)
            {
                if (item is Grid grid)
                {
                    Curve curve = grid.Curve;
                    int iIsIntersect = IsContainsCurve(_pickedBox, curve); //-1-都没在里面，0-有一部分在里边，1-都在里面
                    // A grid fully inside the box goes to both the inside-curve list and the
                    // move-whole list; a straddling grid goes to the crossing lists with an HYLine
                    // in its own start-to-end order.
                    if(iIsIntersect == 1)
                    {
                        _selection.AddToSelection(item);
                        _insideCurveElems.Add(grid);
                        _allElems.Add(grid);
                    }
                    else if (iIsIntersect == 0)
                    {
                        _selection.AddToSelection(item);
                        HYLine hYLine = new HYLine(curve.GetHYEndPoint(0), curve.GetHYEndPoint(1));
                        _intersectLines.Add(hYLine);
                        _intersectElems.Add(grid);
                    }
                }
            }
        }

        /// <summary>
        /// 设计框和选择集是否相交
        /// </summary>
        /// <returns></returns>
        private int IsContainsCurve(PickedBox selection, Curve curve)
        {
            // The box corners are first sorted per axis, because PickedBox Max and Min need not be
            // the larger and smaller values. Each endpoint is then tested with inclusive bounds,
            // ignoring Z. With a box from (0,0) to (10,10) and a grid from (5,5) to (20,5), only
            // the start is inside, so the result is 0.
            int iFlag = -1;

            XYZ ptmax = selection.Max;
            XYZ ptmin = selection.Min;
            double uMax = ptmax.X;
            double uMin = ptmin.X;
            double vMax = ptmax.Y;
            double vMin = ptmin.Y;
            ReverseUV(ref uMax, ref uMin);
            ReverseUV(ref vMax, ref vMin);

            XYZ xyzSt = curve.GetHYEndPoint(0);
            XYZ xyzED = curve.GetHYEndPoint(1);

            // This is an exclusive-or: exactly one endpoint inside gives 0, both inside gives 1,
            // and neither gives -1.
            if ((IsPointInSelectFrame(xyzSt, uMin, uMax, vMax, vMin) == true && IsPointInSelectFrame(xyzED, uMin, uMax, vMax, vMin) == false)
                || (IsPointInSelectFrame(xyzSt, uMin, uMax, vMax, vMin) == false && IsPointInSelectFrame(xyzED, uMin, uMax, vMax, vMin) == true))
            {
                iFlag = 0;
            }
            else if (IsPointInSelectFrame(xyzSt, uMin, uMax, vMax, vMin) == true && IsPointInSelectFrame(xyzED, uMin, uMax, vMax, vMin) == true)
            {
                iFlag = 1;
            }
            else
            {
                iFlag = -1;
            }

            return iFlag;
        }

        /// <summary>
        /// 判断该点是否在设计框选区内？
        /// </summary>
        /// <param name="ptOp"></param>
        /// <param name="uMin"></param>
        /// <param name="uMax"></param>
        /// <param name="vMax"></param>
        /// <param name="vMin"></param>
        /// <returns></returns>
        private bool IsPointInSelectFrame(XYZ ptOp, double uMin, double uMax, double vMax, double vMin)
        {
            bool flag = false;
            // Only X and Y are tested; the parameters arrive as vMax then vMin, but IsParamIn
            // receives them in min, max order.
            if (IsParamIn(ptOp.X, uMin, uMax) && IsParamIn(ptOp.Y, vMin, vMax))
            {
                flag = true;
            }

            return flag;
        }

        /// <summary>
        /// 判断某个变量是否在某两个数之间
        /// </summary>
        /// <param name="param"></param>
        /// <param name="oneP"></param>
        /// <param name="twoP"></param>
        private bool IsParamIn(double param, double oneP, double twoP)
        {
            // Both bounds count as inside; if oneP were larger than twoP nothing could pass, which
            // is why callers sort the bounds with ReverseUV first.
            bool flag = true;
            if (param >= oneP
                && param <= twoP)
            {
                flag = true;
            }

            else
            {
                flag = false;
            }

            return flag;
        }

        /// <summary>
        /// 将第一个点定义为最大点，第二个点定义为最小点
        /// </summary>
        /// <param name="uMax"></param>
        /// <param name="uMin"></param>
        private void ReverseUV(ref double uMax, ref double uMin)
        {
            // After the call the first argument holds the larger value; for uMax = 2 and uMin = 7
            // the pair becomes 7 and 2.
            double dmax = uMax;
            double dmin = uMin;
            if (uMax < uMin)
            {
                dmax = uMin;
                dmin = uMax;
            }
            uMax = dmax;
            uMin = dmin;
        }

        /// <summary>
        /// 分区，将不同的选择集分类
        /// </summary>
        /// <param name="elems"></param>
        /// <param name="pick"></param>
        private void GroupingElements(IList<Element> elems, PickedBox pick)
        {
            // The corner points must be set before SelectGrids and SelectIntersectElem, which test
            // against them. Grids are classified in SelectGrids before the loop, so the loop can
            // skip grids.
            _linePlanePts = CreateLinePlanePts(pick); //创建平面视图上的4个点
            HYLine hyLine = null;
            SelectGrids();
            foreach (Element elem in elems)
            {
                // Every element that survives the camera check is added to the UI selection,
                // whatever bucket it ends up in.
                if (elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Cameras) { continue; }//剔除相机
                _selection.AddToSelection(elem);

                // Groups and filled regions are kept out of _allElems, so MoveInsideElems does not
                // move them; ExtendGroups and ExtendFilledRegions handle them instead.
                if (elem is Group group)
                {
                    _groups.Add(group);
                    
                }
                else if(elem is FilledRegion filledRegion)
                {
                    FilledRegions.Add(filledRegion);
                }
                else
                {
                    Location location = elem.Location; //大部分对象都具有该属性

                    if (location is LocationCurve || elem is Grid)
                    {
                        Curve curve = null;

                        // Grids were already sorted by SelectGrids; skipping them here keeps each
                        // grid from landing in two lists.
                        if (elem is Grid)
                        {
                            continue;
                        }
                        else
                        {
                            curve = (location as LocationCurve).Curve;

                        }

                        // Code 0 keeps the element for stretching together with its
                        // outside-to-inside HYLine. Code 1 marks it as inside for outline data and
                        // moves it whole. Code -1 means no endpoint is in the box, and the element
                        // is still moved whole because its bounding box met the box.
                        switch (SelectIntersectElem(curve, ref hyLine))
                        {
                            case 0:
                                _intersectLines.Add(hyLine);
                                _intersectElems.Add(elem);
                                break;
                            case 1:
                                _insideCurveElems.Add(elem);
                                _allElems.Add(elem);
                                break;
                            case -1:
                                _allElems.Add(elem);
                                break;
                            default:
                                break;
                        }
                    }
                    else if (location is LocationPoint)
                    {
                        // Point-located elements go to both lists: _insideElems feeds the outline
                        // lines, and _allElems is what gets moved.
                        _insideElems.Add(elem);
                        _allElems.Add(elem);
                    }
                    else
                    {
                        // Elements with no usable location, such as view-specific annotation, are
                        // moved as a whole.
                        _allElems.Add(elem);
                    }
                }
            }
        }

        /// <summary>
        /// 相交分情况
        /// 
        /// </summary>
        /// <param name="curve"></param>
        /// <returns>
        /// 0：相交
        /// 1：包含在设计框内
        /// -1：不包含
        /// -2：异常
        /// </returns>
        private int SelectIntersectElem(Curve curve, ref HYLine newHyLine)
        {
            XYZ ptSt = curve.GetHYEndPoint(0);
            XYZ ptED = curve.GetHYEndPoint(1);
            XYZ ptStZero = ptSt.SetZToZero();
            XYZ ptEDZero = ptED.SetZToZero();

            // Endpoints are flattened to Z = 0 because the corner rectangle lies at Z = 0.
            bool flagStP = HYRevitTools.Contains(ptStZero, _linePlanePts);
            bool flagEDp = HYRevitTools.Contains(ptEDZero, _linePlanePts);
            // Each of the four in/out combinations assigns its own code below, and newHyLine is
            // written only for the one-in, one-out cases.
            int returnFlag = -2;

            if (!flagStP && !flagEDp) { returnFlag = -1; }
            else if (flagStP && !flagEDp)
            {
                returnFlag = 0;
                // The line is built so it always starts at the outside end and finishes at the
                // inside end, whichever endpoint of the curve lies in the box.
                newHyLine = new HYLine(ptEDZero, ptStZero);
            }
            else if (!flagStP && flagEDp)
            {
                returnFlag = 0;
                newHyLine = new HYLine(ptStZero, ptEDZero);
            }
            else { returnFlag = 1; }

            return returnFlag;
        }


        /// <summary>
        /// 根据线视图设计框的min和max创建线视图设计框
        /// </summary>
        /// <param name="pick"></param>
        /// <returns></returns>
        private List<XYZ> CreateLinePlanePts(PickedBox pick)
        {
            // The corners go around the rectangle in order, so consecutive pairs are its edges,
            // which CheckIntersect relies on. A box with max (10,8) and min (2,1) gives (10,8),
            // (10,1), (2,1), (2,8), all at Z = 0.
            List<XYZ> lstplpt = new List<XYZ>(); //线视图坐标系的4个点
            double maxx = pick.Max.X;
            double maxy = pick.Max.Y;
            double minx = pick.Min.X;
            double miny = pick.Min.Y;

            
            lstplpt.Add(new XYZ(maxx, maxy, 0));
            lstplpt.Add(new XYZ(maxx, miny, 0));
            lstplpt.Add(new XYZ(minx, miny, 0));
            lstplpt.Add(new XYZ(minx, maxy, 0));
            
            return lstplpt;
        }

        #endregion


        #region 创建对象


        /// <summary>
        /// 视图剪裁对象为多个
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        private double[] GetViewCutArr(View view)
        {
            // Heights come from the view range: the top is the cut-plane level elevation plus its
            // offset, and the bottom is the bottom-clip level elevation plus its offset. A level
            // id that is not positive means no level, so ±30 internal units is used instead. With
            // a level at 10 and a cut offset of 4, the top is 14.
            if (!(view is ViewPlan)) { return null; }

            Document doc = view.Document;
            double[] resDouble = new double[2];
            PlanViewRange planV = (view as ViewPlan).GetViewRange();
            double iValue = 30.0;
            ElementId elementIdUp = planV.GetLevelId(PlanViewPlane.CutPlane);
            if (elementIdUp.IntegerValue > 0)
            {
                double offsetUp = planV.GetOffset(PlanViewPlane.CutPlane);
                Level level0 = doc.GetElementById(elementIdUp) as Level;
                // The larger of the level's project elevation and its elevation is used as the
                // base height.
                double levelH = level0.ProjectElevation > level0.Elevation ? level0.ProjectElevation : level0.Elevation;
                resDouble[1] = levelH + offsetUp;
            }
            else
            {
                resDouble[1] = iValue;
            }

            ElementId elementIdDown = planV.GetLevelId(PlanViewPlane.BottomClipPlane);
            if (elementIdDown.IntegerValue > 0)
            {
                double offsetDn = planV.GetOffset(PlanViewPlane.BottomClipPlane);
                Level level0 = doc.GetElementById(elementIdDown) as Level;
                double levelH = level0.ProjectElevation > level0.Elevation ? level0.ProjectElevation : level0.Elevation;
                resDouble[0] = levelH + offsetDn;
            }
            else
            {
                resDouble[0] = -iValue;
            }

            return resDouble;
        }

        /// <summary>
        /// 根据范围创建一个在平面上选取的岛true包围盒
        /// </summary>
        /// <param name="viewCutArr"></param>
        /// <param name="ptMax"></param>
        /// <param name="ptMin"></param>
        /// <returns></returns>
        private Outline CreatePlanePickedOutline(double[] viewCutArr, XYZ ptMax, XYZ ptMin)
        {
            // Outline needs its min corner below its max on every axis, so XY comes from
            // JudgeMinMaxPoint and Z is sorted here. With ptMax (2,9), ptMin (8,1) and heights
            // [10,14], the outline runs from (2,1,10) to (8,9,14).
            XYZ[] xyzMinMax = JudgeMinMaxPoint(ptMax, ptMin);
            double dminZ = viewCutArr[1] > viewCutArr[0] ? viewCutArr[0] : viewCutArr[1];
            double dmaxZ = viewCutArr[1] > viewCutArr[0] ? viewCutArr[1] : viewCutArr[0];

            XYZ outLineMin = new XYZ(xyzMinMax[0].X, xyzMinMax[0].Y, dminZ);
            XYZ outLineMax = new XYZ(xyzMinMax[1].X, xyzMinMax[1].Y, dmaxZ);
            Outline outline = new Outline(outLineMin, outLineMax);

            return outline;
        }

        /// <summary>
        /// 判断最大最小值的ptUV赋值是否正确，纠正
        /// </summary>
        /// <param name="ptU"></param>
        /// <param name="ptV"></param>
        private XYZ[] JudgeMinMaxPoint(XYZ ptU, XYZ ptV)
        {
            // The result is [min, max] with Z set to 0; equal coordinates take the else branches
            // and give identical min and max values.
            XYZ[] pts = new XYZ[2];
            double maxX = 0;
            double minX = 0;
            double maxY = 0;
            double minY = 0;
            if (ptU.X > ptV.X)
            {
                minX = ptV.X;
                maxX = ptU.X;
            }
            else
            {
                maxX = ptV.X;
                minX = ptU.X;
            }

            if (ptU.Y > ptV.Y)
            {
                minY = ptV.Y;
                maxY = ptU.Y;
            }
            else
            {
                maxY = ptV.Y;
                minY = ptU.Y;
            }

            pts[0] = new XYZ(minX, minY, 0);
            pts[1] = new XYZ(maxX, maxY, 0);

            return pts;
        }

        #endregion



        #region 交互


        /// <summary>
        /// 延伸选择对象，并移动对象
        /// </summary>
        public bool ExtendAndMovePickedElements(XYZ vector)
        {
            //更新起点和终点
            if (vector == null) { return false; }
            // Crossing elements are stretched first, then groups, then whole-move elements, then
            // filled regions. The results of the group and filled-region calls are not used; their
            // list counts decide the return value instead.
            bool in1 = ExtendIntersectElems(vector); //跟选框相交的对象
            ExtendGroups(vector); //组
            bool in2 = MoveInsideElems(vector); //框内的对象
            ExtendFilledRegions(vector); //填充区域

            // False only when nothing was in any of the four sets; otherwise the document is
            // regenerated so later reads see the new geometry.
            if (!in2 && !in1 && _groups.Count < 1 && FilledRegions.Count < 1) { return false; }
            _doc.Regenerate();
            return true;
        }

        /// <summary>
        /// 延伸和移动组
        /// </summary>
        /// <param name="vector"></param>
        /// <returns></returns>
        private bool ExtendGroups(XYZ vector)
        {
            // Stops at the first group that reports failure; ExtendGroup as shown always returns
            // true, so every group is processed.
            foreach (Group gp in _groups)
            {
                bool f = ExtendGroup(gp, vector);
                if(!f) { return f; }
            }

            return true;
        }

        /// <summary>
        /// 获取组成员的name
        /// </summary>
        /// <param name="gp"></param>
        /// <returns></returns>
        private string GetMarkNameFromGroup(Group gp)
        {
            // A missing key makes FirstOrDefault return a default KeyValuePair whose Value is
            // null, which is also what a null dictionary returns.
            IDictionary<string, string> marks = gp.GetMarkInfoFromElement();
            if(marks == null) { return null; }
            return marks.FirstOrDefault(x => x.Key == SN_Strings.MarkNameKey).Value;
        }

        /// <summary>
        /// 组中成员延伸并移动
        /// </summary>
        /// <param name="gp"></param>
        /// <param name="vector"></param>
        /// <returns></returns>
        private bool ExtendGroup(Group gp, XYZ vector)
        {
            // The mark name is read before UngroupMembers, because ungrouping removes the group
            // element that carries it. A curve member with any tessellated point in the box is
            // stretched if it is a line parallel to the vector and moved otherwise. Curve members
            // with no point inside stay where they are. Every member that is not curve-located is
            // moved, whether or not it is in the box.
            string groupName = GetMarkNameFromGroup(gp);
            ElementSet elementSet = new ElementSet();
            foreach(ElementId id in gp.UngroupMembers())
            {
                if(id == null) { continue; }
                Element element = _doc.GetElementById(id);
                if(element == null) { continue; }
                elementSet.Insert(element);
                Location location = element.Location;
                if(location is LocationCurve locationCurve)
                {
                    Curve curve = locationCurve.Curve;
                    if (IsContainCurve(_pickedBox, curve))
                    {
                        if (curve is Line)
                        {
                            XYZ ptTest = curve.GetEndPoint(0);
                            XYZ ptTestED = curve.GetEndPoint(1);
                            // The ends are flattened before comparing, so only the plan direction
                            // decides between stretching and moving.
                            bool bo = IsParallel(ptTest.SetZToZero(), ptTestED.SetZToZero(), vector); //判断参照线和选择框的方向关系
                            if (!bo) //都不平行，直接移动
                            {
                                location.Move(vector);
                                continue;
                            }
                            else
                            {
                                // Only endpoints strictly inside the box shift. For a line from
                                // (0,5) to (20,5), a box spanning X 10 to 30 and a vector (5,0,0),
                                // only the end moves, giving (0,5) to (25,5).
                                if (IsPointInSelectFrame(_pickedBox, ptTest))
                                {
                                    ptTest = ptTest + vector;
                                }
                                if (IsPointInSelectFrame(_pickedBox, ptTestED))
                                {
                                    ptTestED = ptTestED + vector;
                                }
                                HYLine line = new HYLine(ptTest, ptTestED);
                                locationCurve.Curve = line.Line;
                            }
                        }
                        else
                        {
                            location.Move(vector);
                        }
                    }
                }
                else
                {
                    location.Move(vector);
                }
            }
            // Regeneration happens after every member has been changed and before the members are
            // grouped again.
            _doc.Regenerate();
            //创建一个新组
            if (elementSet.Size > 1)
            {
                Group gp0 = _doc.CreatHYGroup(elementSet);
                if(gp0 != null && !string.IsNullOrEmpty(groupName))
                {
                    gp0.SetMarkInfoToElement(SN_Strings.MarkNameKey, groupName);
                }

            }

            return true;
        }

        /// <summary>
        /// 延伸填充区域
        /// </summary>
        /// <param name="vector"></param>
        /// <returns></returns>
        private bool ExtendFilledRegions(XYZ vector)
        {
            // Stops at the first region whose extension reports failure, leaving later regions
            // untouched.
            foreach (FilledRegion fr in FilledRegions)
            {
                bool flag = ExtendFilledRegion(fr, vector);
                if (!flag) { return flag; }
            }

            return true;
        }

        /// <summary>
        /// 延伸填充区域
        /// </summary>
        /// <param name="fillR"></param>
        /// <param name="vector"></param>
        /// <returns></returns>
        private bool ExtendFilledRegion(FilledRegion fillR, XYZ vector)
        {
            // Code 0 means every boundary point is inside, so the region moves whole. Code 1 means
            // a boundary curve that is neither a line nor an arc reaches into the box, and the
            // region is left as is. Any other code rebuilds each boundary loop, then creates a new
            // region of the same type in the active view and deletes the old one.
            int iRes = IsFillRegionContainCurve(_pickedBox, fillR);
            List<Element> fs = new List<Element>();
            fs.Add(fillR);
            if (iRes == 0) { _hyRotateFamilyInst.MoveElements(vector, fs); return true; }
            else if (iRes == 1) { return true; }
            //都不在，需要进行计算，插入和裁剪，先获取填充区域的边界线
            IList<CurveLoop> curveLoops = fillR.GetBoundaries();
            List<CurveLoop> newCurveLps = new List<CurveLoop>();
            foreach (CurveLoop curveLoop in curveLoops)
            {
                CurveLoopIterator crvIterator = curveLoop.GetCurveLoopIterator();
                List<Curve> crvs = new List<Curve>();
                //线集合
                List<Curve> xs = new List<Curve>();
                while (crvIterator.MoveNext())
                {
                    Curve crv = crvIterator.Current;
                    // The clone is the default entry, so curves that don't touch the box go into
                    // the new loop unchanged.
                    Curve newCrv = crv.Clone(); //只是产生一个新的curve
                    if (crv is Line crvLine && CheckIntersect(crvLine))
                    {
                        XYZ ptSt = crv.GetEndPoint(0);
                        XYZ ptEd = crv.GetEndPoint(1);

                        // A line crossing the box with both ends outside is shifted whole. Each
                        // neighbouring line that shares one of its ends is replaced by a stretched
                        // copy, or a short connector is added when no such neighbour exists. The
                        // original neighbours are recorded in xs so they can be removed later.
                        if (!IsPointInSelectFrame(_pickedBox, ptSt) && !IsPointInSelectFrame(_pickedBox, ptEd))
                        {
                            Line newCrv0 = CreateExtendLine(fillR, ptSt, vector, xs, crvLine);
                            if (newCrv0 == null)
                            {
                                newCrv0 = CreateHYLine(ptSt, ptSt + vector);
                            }
                            crvs.Add(newCrv0);
                            Line newCrv1 = CreateExtendLine(fillR, ptEd, vector, xs, crvLine);
                            if (newCrv1 == null)
                            {
                                newCrv1 = CreateHYLine(ptEd + vector, ptEd);
                            }
                            crvs.Add(newCrv1);
                            newCrv = CreateHYLine(ptSt + vector, ptEd + vector);
                        }
                        else
                        {
                            // When at least one end is inside the box, only the inside ends shift,
                            // which stretches the edge.
                            if (IsPointInSelectFrame(_pickedBox, ptSt))
                            {
                                ptSt = ptSt + vector;
                            }
                            if (IsPointInSelectFrame(_pickedBox, ptEd))
                            {
                                ptEd = ptEd + vector;
                            }
                            newCrv = CreateHYLine(ptSt, ptEd);
                        }
                    }
                    else if (crv is Arc && IsContainCurve(_pickedBox, crv))
                    {
                        // The first and last tessellation points are the arc's ends; copies of
                        // their original positions are kept before both ends are shifted.
                        XYZ ptArc0 = crv.Tessellate()[0];
                        XYZ ptArc1 = crv.Tessellate()[crv.Tessellate().Count - 1];
                        XYZ ptArc0Cache = new XYZ(ptArc0.X, ptArc0.Y, ptArc0.Z);
                        XYZ ptArc1Cache = new XYZ(ptArc1.X, ptArc1.Y, ptArc1.Z);
                        ptArc0 = ptArc0 + vector;
                        // An arc end outside the box still shifts, so it is joined back to the
                        // unchanged boundary by a stretched neighbour or a connector from its old
                        // position.
                        if(!IsPointInSelectFrame(_pickedBox, ptArc0Cache))
                        {
                            Line newCrv0 = CreateExtendLine(fillR, ptArc0Cache, vector, xs, null);
                            if (newCrv0 == null)
                            {
                                newCrv0 = CreateHYLine(ptArc0Cache, ptArc0);
                            }
                            crvs.Add(newCrv0);
                        }
                        ptArc1 = ptArc1 + vector;
                        if (!IsPointInSelectFrame(_pickedBox, ptArc1Cache))
                        {
                            Line newCrv1 = CreateExtendLine(fillR, ptArc1Cache, vector, xs, null);
                            if (newCrv1 == null)
                            {
                                newCrv1 = CreateHYLine(ptArc1, ptArc1Cache);
                            }
                            crvs.Add(newCrv1);
                        }

                        IList<XYZ> xYZList = crv.Tessellate();
                        // The new arc passes through the two shifted ends and the shifted middle
                        // tessellation point, so it keeps the original arc's shape.
                        newCrv = _doc.CreatHYArc(ptArc0, ptArc1, xYZList[xYZList.Count / 2] + vector);
                    }
                    crvs.Add(newCrv);
                }
                
                //遍历连线，如果有同向的两条线，则删除
                for (int i = crvs.Count - 1; i >= 0; i--)
                {
                    // Null entries come from CreateHYLine refusing near-zero-length segments and
                    // are dropped.
                    Curve cr = crvs[i];
                    if (cr == null)
                    {
                        crvs.RemoveAt(i);
                        continue;
                    }
                    if (crvs[i] is Line)
                    {
                        //遍历连接线，判断是否有重复的
                        foreach (Curve line in xs)
                        {
                            // A line matching a recorded neighbour in either direction is the
                            // unchanged original of a stretched copy, so it is removed and only
                            // the stretched version stays.
                            if((cr.GetEndPoint(0).IsAlmostEqualTo(line.GetEndPoint(0)) 
                                && cr.GetEndPoint(1).IsAlmostEqualTo(line.GetEndPoint(1)))
                                || (cr.GetEndPoint(0).IsAlmostEqualTo(line.GetEndPoint(1)) 
                                    && cr.GetEndPoint(1).IsAlmostEqualTo(line.GetEndPoint(0))) )
                            {
                                crvs.RemoveAt(i);
                                break;
                            }
                        }
                    }
                }

                //调整线的顺序，首尾相连
                OrganizeLines(ref crvs);
                //创建RegenerateFilledRegion
                CurveLoop newCurveLoop = new CurveLoop();
                foreach(Curve cur in crvs)
                {
                    newCurveLoop.Append(cur);
                }

                newCurveLps.Add(newCurveLoop);
            }

            // The new region uses the old region's type and the active view; the old region is
            // deleted only after the new one is created.
            FilledRegion.Create(_doc, fillR.GetTypeId(), _doc.ActiveView.Id, newCurveLps);
            
            _doc.DeleteElement(fillR);
            return true;
        }

        /// <summary>
        /// 创建线
        /// </summary>
        /// <param name="pt0"></param>
        /// <param name="pt1"></param>
        /// <returns></returns>
        private Line CreateHYLine(XYZ pt0, XYZ pt1)
        {
            // Line.CreateBound rejects points that are too close together, so near-equal points
            // return null for callers to replace or discard.
            if(pt0.IsAlmostEqualTo(pt1)) { return null; }
            return Line.CreateBound(pt0, pt1);
        }

        /// <summary>
        /// 是否包含，链接线的保留项
        /// </summary>
        /// <param name="lValue"></param>
        private bool CheckIntersect(Line lValue)
        {
            // True when either flattened endpoint is in the corner rectangle, or when the line
            // meets any of the four edges built from consecutive corner points.
            XYZ stPt = lValue.GetHYEndPoint(0);
            XYZ ptED = lValue.GetHYEndPoint(1);
            if (HYRevitTools.Contains(stPt.SetZToZero(), _linePlanePts) || HYRevitTools.Contains(ptED.SetZToZero(), _linePlanePts))
            {
                return true;
            }

            HYLine upHyL = new HYLine(_linePlanePts[0], _linePlanePts[1]);
            HYLine rightHyL = new HYLine(_linePlanePts[1], _linePlanePts[2]);
            HYLine downHyL = new HYLine(_linePlanePts[2], _linePlanePts[3]);
            HYLine leftHyL = new HYLine(_linePlanePts[3], _linePlanePts[0]);

            if(upHyL.IntersectionPoint(lValue) != null ||
                rightHyL.IntersectionPoint(lValue) != null ||
                downHyL.IntersectionPoint(lValue) != null ||
                leftHyL.IntersectionPoint(lValue) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 创建延长线
        /// </summary>
        /// <param name="fillR"></param>
        /// <param name="ptEnd"></param>
        /// <param name="vector"></param>
        /// <param name="xs"></param>
        /// <param name="line0"></param>
        /// <returns></returns>
        private Line CreateExtendLine(FilledRegion fillR, XYZ ptEnd, XYZ vector, List<Curve> xs,Line line0)
        {
            //首先遍历其他线，是否有ptEnd点
            IList<CurveLoop> curveLoops = fillR.GetBoundaries();
            foreach (CurveLoop curveLoop in curveLoops)
            {
                //线集合
                CurveLoopIterator crvIterator1 = curveLoop.GetCurveLoopIterator();
                while (crvIterator1.MoveNext())
                {
                    Curve crv = crvIterator1.Current;
                    if (crv is Line)
                    {
                        XYZ ptPP0 = crv.GetEndPoint(0);
                        XYZ ptPP1 = crv.GetEndPoint(1);
                        if (line0 != null && (line0.GetEndPoint(0).IsAlmostEqualTo(ptPP0) && line0.GetEndPoint(1).IsAlmostEqualTo(ptPP1)
                            || line0.GetEndPoint(0).IsAlmostEqualTo(ptPP1) && line0.GetEndPoint(1).IsAlmostEqualTo(ptPP0)))
                        {
                            continue;
                        }
                        if (ptEnd.IsAlmostEqualTo(ptPP0))
                        {
                            xs.Add(crv);
                            return CreateHYLine(ptPP0 + vector, ptPP1);
                        }
                        if (ptEnd.IsAlmostEqualTo(ptPP1))
                        {
                            xs.Add(crv);
                            return CreateHYLine(ptPP0, ptPP1 + vector);
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 整理线的顺序，使其首尾相连
        /// </summary>
        /// <param name="crvs"></param>
        private void OrganizeLines(ref List<Curve> crvs)
        {
            // Curves are followed from the first one by matching each next start point to the
            // current end. Curves never reached this way are left out, because the list is
            // replaced by the chain.
            if (crvs == null || crvs.Count <= 0) return;

            List<Curve> result = new List<Curve>();

            Curve firstCurve = crvs[0];
            result.Add(firstCurve);
            crvs.RemoveAt(0);

            XYZ endPoint = firstCurve.Tessellate()[firstCurve.Tessellate().Count - 1];
            // For [A (0,0)-(4,0), C (4,3)-(0,0), B (4,0)-(4,3)], A ends at (4,0) and B is taken,
            // then C, whose end (0,0) equals A's start, so the result is A, B, C.
            TryToFindNextCurve(firstCurve.GetEndPoint(0), ref endPoint, crvs, result);

            crvs = result;
            
        }

        /// <summary>
        /// 递归，判断
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="curveList"></param>
        /// <param name="resCrv"></param>
        private void TryToFindNextCurve(XYZ start, ref XYZ end, List<Curve> curveList, List<Curve> resCrv)
        {
            // Recursion stops when no curves are left or the chain has closed on its starting
            // point; a missing next curve ends it through the loop finding no match.
            if (curveList == null || curveList.Count <= 0 || resCrv == null || start.IsAlmostEqualTo(end)) return;

            for (int i = 0; i < curveList.Count; i++)
            {
                if (curveList[i].GetEndPoint(0).IsAlmostEqualTo(end))
                {
                    end = curveList[i].Tessellate()[curveList[i].Tessellate().Count - 1];
                    resCrv.Add(curveList[i]);
                    curveList.RemoveAt(i);
                    TryToFindNextCurve(start, ref end, curveList, resCrv);
                    break;
                }
            }
        }

        /// <summary>
        /// 是否包含
        /// </summary>
        /// <param name="selection"></param>
        /// <param name="curve"></param>
        /// <returns></returns>
        private bool IsContainCurve(PickedBox selection, Curve curve)
        {
            // Returns true on the first tessellated point strictly inside the box. A straight line
            // tessellates to its two endpoints only, so a line crossing the whole box with both
            // ends outside returns false.
            IList<XYZ> ptMine = curve.Tessellate();
            foreach (XYZ xyz in ptMine)
            {
                if (IsPointInSelectFrame(selection, xyz)) { return true; }
            }
            return false;
        }

        /// <summary>
        /// Returns 0 when every tessellated boundary point is inside the box. Otherwise it returns
        /// 1 when some curve that is neither a line nor an arc has a point inside, and 2 in all
        /// other cases.
        /// </summary>
        private int IsFillRegionContainCurve(PickedBox selection, FilledRegion filled)
        {

            IList<CurveLoop> curveLoops = filled.GetBoundaries();
            bool flag = true;
            //最外面一圈
            foreach (CurveLoop curveLoop in curveLoops)
            {
                CurveLoopIterator crvIterator = curveLoop.GetCurveLoopIterator();

                while (crvIterator.MoveNext())
                {
                    Curve crv = crvIterator.Current;
                    IList<XYZ> ptMine = crv.Tessellate();
                    foreach (XYZ xyz in ptMine)
                    {
                        if (!IsPointInSelectFrame(selection, xyz)) { flag = false; break; }
                    }

                    if (!flag) { break; }
                }

                if (!flag) { break; }
            }

            if (flag) { return 0; }

            foreach (CurveLoop curveLoop in curveLoops)
            {
                CurveLoopIterator crvIterator = curveLoop.GetCurveLoopIterator();
                CurveLoop curveLoop0 = new CurveLoop();
                while (crvIterator.MoveNext())
                {
                    Curve crv = crvIterator.Current;
                    if (!(crv is Line) && !(crv is Arc))
                    {
                        IList<XYZ> ptMine = crv.Tessellate();
                        foreach (XYZ xyz in ptMine)
                        {
                            if (IsPointInSelectFrame(selection, xyz)) { return 1; }
                        }
                    }
                }
            }


            return 2;
        }

        /// <summary>
        /// 判断pt是否在设计框内
        /// </summary>
        /// <param name="selection"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        private bool IsPointInSelectFrame(PickedBox selection, XYZ pt)
        {
            // Each axis is sorted first, and the tests are strict, so a point lying exactly on the
            // box edge counts as outside; Z is ignored.
            double dMax, dMin;
            if (selection.Min.X > selection.Max.X)
            {
                dMax = selection.Min.X;
                dMin = selection.Max.X;
            }
            else
            {
                dMax = selection.Max.X;
                dMin = selection.Min.X;
            }

            double dyMax, dyMin;
            if (selection.Min.Y > selection.Max.Y)
            {
                dyMax = selection.Min.Y;
                dyMin = selection.Max.Y;
            }
            else
            {
                dyMax = selection.Max.Y;
                dyMin = selection.Min.Y;
            }

            if (pt.X > dMin && pt.X < dMax && pt.Y > dyMin && pt.Y < dyMax)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 延伸设计框内对象
        /// </summary>
        /// <param name="vector"></param>
        /// <returns></returns>
        private bool MoveInsideElems(XYZ vector)
        {
            // All whole-move elements are passed to MoveElements in one call; an empty list
            // returns false so the caller can tell nothing was moved.
            if (InsideElemList == null || InsideElemList.Count < 1) { return false; }
            _hyRotateFamilyInst.MoveElements(vector, InsideElemList);

            return true;
        }

        /// <summary>
        /// 延伸选择的对象
        /// </summary>
        /// <returns></returns>
        private bool ExtendIntersectElems(XYZ vector)
        {
            // Grids, MEP curves and all other curve elements each go to their own routine; false
            // only when the list is empty.
            if (IntersectElemList == null || IntersectElemList.Count < 1) { return false; }

            foreach (Element elem in IntersectElemList)
            {
                if(elem is Grid grid)
                {
                    ExtendAndMoveGrid(grid, vector); //延伸Grid
                }
                else if (!(elem is MEPCurve)) //墙、线、梁等
                {
                    ExtendAlongVector(elem, vector);
                }
                else
                {
                    ExtendMEPCurve(elem, vector); //延伸管线
                }
            }
            return true;
        }

        /// <summary>
        /// 管线延伸
        /// </summary>
        private void ExtendMEPCurve(Element elem, XYZ vector)
        {
            // Only end connectors whose Z axis lies along the curve, in either direction within
            // 1e-4, are kept; the code reads newCons[0] and newCons[1], so it needs at least two
            // of them.
            LocationCurve lc = elem.Location as LocationCurve;
            if (lc == null) { return; }
            Curve curve = lc.Curve;
            XYZ pt = curve.GetHYEndPoint(0);
            XYZ ptED = curve.GetHYEndPoint(1);

            // Direction runs from end to start, and connector axes are compared against both it
            // and its reverse.
            XYZ vlt = pt.Subtract(ptED).Normalize();
            //按照平行？走水平还是走垂直
            List<Connector> cons = HYRevitTools.GetCurveEndConnectors(elem as MEPCurve);
            List<Connector> newCons = new List<Connector>();
            foreach (Connector item in cons)
            {
                if(item.CoordinateSystem.BasisZ.IsAlmostEqualTo(vlt, 0.0001) || item.CoordinateSystem.BasisZ.IsAlmostEqualTo(-1 * vlt, 0.0001))
                {
                    newCons.Add(item);
                }
            }
            bool parallel = IsParallel(pt.SetZToZero(), ptED.SetZToZero(), vector);

            bool inBox0 = IntersectsPointBox(newCons[0]);
            bool inBox1 = IntersectsPointBox(newCons[1]);

            // If an end inside the box is connected to something, the pipe is left alone
            // completely.
            if (inBox0 && newCons[0].IsConnected || inBox1 && newCons[1].IsConnected)
            {
                return;
            }

            if (!parallel) { lc.Move(vector); return; }
            // A parallel pipe with an unconnected end outside the box is rebuilt keeping one
            // connector in place and moving the other by the vector. For (0,0)-(20,0), a box
            // spanning X 10 to 30 and a vector (5,0,0), with connector 1 inside, the result is
            // (0,0)-(25,0).
            if (!inBox0 && !newCons[0].IsConnected
                || !inBox1 && !newCons[1].IsConnected)
            {
                HYLine newLn = null;
                if (inBox0)
                {
                    //取得大概位置即可
                    newLn = new HYLine(newCons[1].Origin, newCons[0].Origin + vector);
                }
                else
                {
                    newLn = new HYLine(newCons[0].Origin, newCons[1].Origin + vector);
                }
                lc.Curve = newLn.Line;
                    
                }
            else
            {
                lc.Move(vector);
            }
        }

        private bool IntersectsPointBox(Connector connector)
        {
            // The connector origin is flattened because the corner rectangle is at Z = 0.
            return HYRevitTools.Contains(connector.Origin.SetZToZero(), _linePlanePts);
        }

        /// <summary>
        /// 分类逻辑
        /// </summary>
        /// <param name="curve"></param>
        /// <param name="cons"></param>
        /// <param name="vConnectorst"></param>
        /// <param name="vConnectoren"></param>
        private void ConnectorClasses(Curve curve, List<Connector> cons, 
            ref Connector vConnectorst, ref Connector vConnectoren)
        {
            // Whichever connector sits at the curve start, within 0.001, is returned as the start
            // connector; otherwise the second one is taken as the start.
            XYZ ptSt = curve.GetHYEndPoint(0);
            XYZ ptED = curve.GetHYEndPoint(1);
            if (cons[0].Origin.IsAlmostEqualTo(ptSt, 0.001))
            {
                vConnectorst = cons[0];
                vConnectoren = cons[1];
            }
            else
            {
                vConnectorst = cons[1];
                vConnectoren = cons[0];
            }
        }

        /// <summary>
        /// 遍历线
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="vector"></param>
        private void ExtendAlongVector(Element elem, XYZ vector)
        {
            // Elements sorted as crossing by GroupingElements always have a LocationCurve, which
            // this method reads without a check.
            LocationCurve lCurve = elem.Location as LocationCurve;
            Curve curve = lCurve.Curve;
            XYZ ptSt = curve.GetHYEndPoint(0);
            XYZ ptED = curve.GetHYEndPoint(1);

            bool flagStP = HYRevitTools.Contains(ptSt.SetZToZero(), _linePlanePts); //构成线条的两个点
            bool flagEDp = HYRevitTools.Contains(ptED.SetZToZero(), _linePlanePts);

            bool joined0 = IsJoinedAtEnd(elem, 0);
            bool joined1 = IsJoinedAtEnd(elem, 1);
            bool parallel = IsParallel(ptSt.SetZToZero(), ptED.SetZToZero(), vector);

            List<Element> ls = new List<Element>();
            ls.Add(elem);

            if (!parallel) //都不平行，直接移动
            {
                _hyRotateFamilyInst.MoveElements(vector, ls);
                return;
            }
            // A line joined only at its end outside the box is moved whole by the vector.
            if ((!joined0 && joined1 && !flagEDp) || (joined0 && !joined1 && !flagStP))
            {
                _hyRotateFamilyInst.MoveElements(vector, ls);
                return;
            }

            //两端都没有连接
            if (!joined1 && !joined0)
            {
                HYLine newLine = null;

                if (flagStP)
                {
                    newLine = new HYLine(ptED, ptSt.Add(vector));
                }
                else
                {
                    newLine = new HYLine(ptSt, ptED.Add(vector));
                }


                lCurve.Curve = newLine.Line;
                return;
            }
        }

        /// <summary>
        /// 判断两条线是否平行
        /// </summary>
        /// <param name="ptSt"></param>
        /// <param name="ptED"></param>
        /// <param name="vector"></param>
        /// <returns></returns>
        private bool IsParallel(XYZ ptSt, XYZ ptED, XYZ vector)
        {
            // Both directions are normalized and compared against the vector and its reverse
            // within 0.001. A line from (0,0) to (20,0) against the vector (0,5,0) gives (-1,0,0)
            // against (0,1,0), so it is not parallel.
            vector = vector.Normalize();
            XYZ vConnector = ptSt.Subtract(ptED).Normalize();

            if (vConnector.IsAlmostEqualTo(vector, 0.001) ||
                vConnector.IsAlmostEqualTo(-1 * vector, 0.001))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 延伸和移动Grid
        /// </summary>
        /// <param name="gd"></param>
        /// <param name="vector"></param>
        private void ExtendAndMoveGrid(Grid gd, XYZ vector)
        {
            // A grid with both ends in the box is moved whole. A parallel crossing grid is deleted
            // and recreated with its inside end shifted, and its saved name is reapplied. Any
            // other grid is moved.
            string name = gd.Name;
            Curve curve = gd.Curve;
            XYZ ptSt = curve.GetHYEndPoint(0);
            XYZ ptED = curve.GetHYEndPoint(1);
            bool flagStP = HYRevitTools.Contains(ptSt.SetZToZero(), _linePlanePts);
            bool flagEDp = HYRevitTools.Contains(ptED.SetZToZero(), _linePlanePts);
            List<Element> elements = new List<Element>();
            elements.Add(gd);
            if (flagStP && flagEDp) { _hyRotateFamilyInst.MoveElements(vector, elements); return; }

            if (IsParallel(ptSt, ptED, vector))
            {
                HYLine newLine = null;
                if (flagStP) { newLine = new HYLine(ptED, ptSt.Add(vector)); }
                else { newLine = new HYLine(ptSt, ptED.Add(vector)); }

                _doc.DeleteElement(gd);
                Grid gd0 = _doc.HyNewGrid(newLine.Line);
                gd0.Name = name;
                GridType gdType = gd0.GetGridType();
                // The bubble parameters are set on the grid type, so the change applies to every
                // grid of that type.
                gdType.GetParameter(BuiltInParameter.GRID_BUBBLE_END_1).Set(1);
                gdType.GetParameter(BuiltInParameter.GRID_BUBBLE_END_2).Set(1);
                return;
            }

            _hyRotateFamilyInst.MoveElements(vector, elements);
            return;
        }

        /// <summary>
        /// 判断视图中是否有与该对象同类别且包围盒相交的其他对象
        /// </summary>
        /// <param name="elem"></param>
        /// <returns></returns>
        private bool HasSameCategoryOverlap(Element elem)
        {
            // The box comes from the view-specific bounding box, but the collector searches the
            // whole document for other elements of the same category whose bounding boxes
            // intersect it.
            View view = _doc.ActiveView;
            BoundingBoxXYZ box = elem.get_BoundingBox(view);
            BoundingBoxIntersectsFilter boxFilter = new BoundingBoxIntersectsFilter(new Outline(box.Min, box.Max));
            List<BuiltInCategory> categories = new List<BuiltInCategory>();
            BuiltInCategory category = (BuiltInCategory)elem.Category.Id.IntegerValue;
            categories.Add(category);
            ElementMulticategoryFilter categoryFilter = new ElementMulticategoryFilter(categories);
            ExclusionFilter exclusionFilter = new ExclusionFilter(new List<ElementId>() { elem.Id });
            List<Element> elems = new FilteredElementCollector(elem.Document).WherePasses(exclusionFilter).WherePasses(categoryFilter).WherePasses(boxFilter).ToList();
            if (elems == null || elems.Count < 1) { return false; }
            return true;
        }

        /// <summary>
        /// 判断线的指定端点是否连接了其他对象
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        private bool IsJoinedAtEnd(Element elem, int end)
        {
            // A negative end index counts as joined; elements without a LocationCurve count as
            // unjoined, and the element itself is ignored among the join results.
            List<Element> joinedElems = new List<Element>();
            if (end < 0) { return true; }
            LocationCurve lc = elem.Location as LocationCurve;
            if (lc != null)
            {
                foreach (Element item in lc.get_ElementsAtJoin(end))
                {
                    if (item.Id == elem.Id) { continue; }
                    joinedElems.Add(item);
                }
            }
            if (joinedElems == null || joinedElems.Count < 1) { return false; }
            return true;
        }

        /// <summary>
        /// 取两点中距离线框距离最接近的点
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="bolFlag"></param>
        /// <returns></returns>
        private int GetAssignPointFromLine(Element elem, bool bolFlag = false)
        {
            // Returns -1 without a LocationCurve. With the start inside the box it returns 1 by
            // default and 0 when bolFlag is set; with the start outside, the two values swap.
            int iRes = -1;
            LocationCurve lcCurve = elem.Location as LocationCurve;
            if(lcCurve == null) { return iRes; }
            XYZ pt0 = lcCurve.Curve.GetHYEndPoint(0).SetZToZero();
            if (HYRevitTools.Contains(pt0, _linePlanePts))
            {
                if (bolFlag) { iRes = 0; }
                else { iRes = 1; }
            }
            else
            {
                if (bolFlag) { iRes = 1; }
                else { iRes = 0; }
            }

            return iRes;
        }

        #endregion



        

        #endregion

    }
}
