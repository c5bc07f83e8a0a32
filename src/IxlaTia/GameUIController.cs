/*
 * Runs the puzzle round by round. SetModule picks the board size and fire count for the next
 * level, and ActionGame builds a grid of ItemChessModule cells and links each cell to its
 * neighbours. ActionGame then places fire twice: the first layout fixes the target counts, and the
 * board is placed again until the shown layout differs from those targets. Each non-fire cell
 * counts its fire neighbours (one to four), and the four per-count totals are shown as answer
 * texts. Update runs a 180-second timer and ends the round when all four answers equal the targets
 * or when time runs out. A solved round adds a step-based score and carries level and score
 * forward; a timeout saves the score to the PlayerPrefs ranking.
 */
using ExcelDataReader.Log;
using Summoner.DB;
using Summoner.Network;
using Summoner.UI;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaTia
{
    // 待绑定的对象
    [UILogicModule(typeof(GameModule))]
    public class GameUIController : UIPanelControllerBase
    {
        [UIElement("一号答案")]
        public Text Tex_OneA;

        [UIElement("二号答案")]
        public Text Tex_TwoA;

        [UIElement("三号答案")]
        public Text Tex_ThreeA;

        [UIElement("四号答案")]
        public Text Tex_FourA;

        [UIElement("步数按钮")]
        public Button Btn_Steping;

        [UIElement("排行按钮")]
        public Button Btn_Ranking;

        [UIElement("设置按钮")]
        public Button Btn_Setting;

        [UIElement("结束")]
        public Button Btn_Overing;

        [UIElement("继续")]
        public Button Btn_Gooning;

        [UIElement("等待")]
        public Image Img_Waiting;

        [UIElement("倒计时")]
        public Image TimeCountDown;

        [UIElement("棋盘")]
        public RectTransform chessBoardRect;

        private UIListController _chessBoardCtrl;

        /// <summary>
        /// Seconds elapsed in the current round; Update compares it with GameModule.timeCD, and
        /// ActionGame resets it to 0.
        /// </summary>
        private float nowTime = 0f;

        /// <summary>
        /// Starts true so Update does nothing until ActionGame has built a board. It is set true
        /// again when a round is solved or times out, which also stops the timer, and OverState
        /// exposes it to the cells.
        /// </summary>
        public bool isOver = true;

        public GameUIController(BindingHolder holder) : base(holder)
        {

        }

        public override void Start()
        {
            base.Start();

            // Passing null makes ActionGame create a fresh GameModule, so the first round starts
            // at level 1 with a score of 0.
            ActionGame(null);
        }

        //游戏的逻辑
        public void ActionGame(GameModule module)
        {
            // Hides both end-of-round buttons and zeroes the answer texts and the timer before the
            // new round is built.
            if(Btn_Overing.gameObject.activeSelf)
            {
                Btn_Overing.gameObject.SetActive(false);
            }
            if(Btn_Gooning.gameObject.activeSelf)
            {
                Btn_Gooning.gameObject.SetActive(false);
            }

            Tex_OneA.text = "0";
            Tex_TwoA.text = "0";
            Tex_ThreeA.text = "0";
            Tex_FourA.text = "0";
            nowTime = 0;

            // With no module, a new one is created at level 0, which SetModule raises to 1. Next
            // passes the existing module instead, so level and rankNum carry over.
            if(module == null)
            {
                module = new GameModule()
                {
                    level = 0,
                    rankNum = 0
                };
            }
           
            // SetModule must run first: it fills width, height and fireNum and empties chessList
            // and pos2Module, and every step below depends on these.
            SetModule(module);

            chessBoardRect.GetComponent<GridLayoutGroup>().constraintCount = module.width;
            // The cells share a 720-unit span with one cell's worth of margin: a 3x3 board gets
            // 720 / 4 = 180 units per cell, and an 8x8 board gets 720 / 9 = 80.
            var width = 720 / (module.width + 1);
            var height = 720 / (module.height + 1);
            chessBoardRect.GetComponent<GridLayoutGroup>().cellSize = new Vector2Int(width, height);

            // Cells must be created and linked before any fire is placed, because placement looks
            // cells up in pos2Module and counting follows the neighbour links.
            CreateChessBoard();

            SetChessRelation();

            CreateFireToPos();

            // The counts of this first random layout become the round's targets and are written
            // straight into the module's question fields.
            CreatePieceNum(out module.oneQ, out module.twoQ, out module.threeQ, out module.fourQ);

            // The board is placed again until at least one of the four counts differs from its
            // target, so a round never starts already solved. Each pass clears every cell first,
            // because the previous count left food entities on them.
            do
            {
                ClearChessBoard();

                CreateFireToPos();

            } while (AnswerEqualsQuestion());

            // Fills the answer texts from the final layout; Update compares these texts with the
            // targets.
            ShowAnswer();

            if(Img_Waiting.gameObject.activeSelf)
            {
                Img_Waiting.gameObject.SetActive(false);
            }

            // Set last so Update does not check answers or run the timer while the board is half
            // built.
            isOver = false;
        }

        /// <summary>
        /// Prepares the module for the next level before base.SetModule binds it. It zeroes the
        /// targets and steps, raises the level, sets a 180-second limit, reuses or creates the cell
        /// containers, and chooses the board size.
        /// </summary>
        public override void SetModule(LogicModuleBase module)
        {
            GameModule gm = (GameModule)module;

            gm.oneQ = 0;
            gm.twoQ = 0;
            gm.threeQ = 0;
            gm.fourQ = 0;
            gm.stepNum = 0;
            // Each call moves up one level, so a new module (level 0) plays level 1.
            gm.level = gm.level + 1;
            gm.timeCD = 180f;

            // Both containers are emptied on reuse, so no cells or positions from the previous
            // round remain.
            if (gm.chessList == null)
            {
                gm.chessList = new();
            }
            else
            {
                gm.chessList.Clear();
            }

            if (gm.pos2Module == null)
            {
                gm.pos2Module = new();
            }
            else
            {
                gm.pos2Module.Clear();
            }

            // The board side grows with level: levels 1–3 give 3x3, 4–6 give 4x4, 7–10 give 5x5,
            // 11–15 give 6x6, 16–20 give 7x7, and level 21 onward gives 8x8.
            if (gm.level <= 3)
            {
                gm.width = 3;
                gm.height = 3;
            }
            else if (gm.level > 3 && gm.level <= 6)
            {
                gm.width = 4;
                gm.height = 4;
            }
            else if (gm.level > 6 && gm.level <= 10)
            {
                gm.width = 5;
                gm.height = 5;
            }
            else if (gm.level > 10 && gm.level <= 15)
            {
                gm.width = 6;
                gm.height = 6;
            }
            else if (gm.level > 15 && gm.level <= 20)
            {
                gm.width = 7;
                gm.height = 7;
            }
            else
            {
                gm.width = 8;
                gm.height = 8;
            }

            // Must follow the size choice, because the fire count range depends on width * height.
            CreateFireNum(gm);

            // The list controller is created once and afterwards only rebound to the cell list.
            // Delete closes it but keeps the reference.
            if (_chessBoardCtrl == null)
            {
                _chessBoardCtrl = AddList("Chess", chessBoardRect, gm.chessList);
            }
            else
            {
                _chessBoardCtrl.SetModule(gm.chessList);
            }

            base.SetModule(module);
        }

        //遍历棋盘的方法
        private void SearchModule(LogicModuleBase module, Action<int, int> method)
        {
            // Visits every cell in row-major order, with rows (j) outer and columns (i) inner.
            // This matches the order in which CreateChessBoard appends cells, so a cell's
            // chessList index is j * width + i; on a 3x3 board, cell (1, 2) is index 7.
            GameModule gm = (GameModule)module;

            for (int j = 0; j < gm.height; j++)
            {
                for (int i = 0; i < gm.width; i++)
                {
                    method(i, j);
                }
            }
        }

        //计算子弹的方法
        private void CreateFireNum(GameModule module)
        {
            // With more than 3 cells the minimum is 3, otherwise 2. The upper bound is half the
            // cells minus one, but never below 3.
            int min = module.width * module.height > 3 ? 3 : 2;
            int max = module.width * module.height / 2 - 1 > 3 ? module.width * module.height / 2 - 1 : 3;
            // Unity's integer Range excludes max, except that it returns min when min equals max.
            // A 3x3 board has max 9 / 2 - 1 = 3, so exactly 3 fires; 4x4 gives Range(3, 7), which
            // is 3 to 6 fires; 8x8 gives 3 to 30.
            module.fireNum = UnityEngine.Random.Range(min, max);
        }

        //创建棋盘
        private void CreateChessBoard()
        {
            // Cells start blank, with no entity, a white block and no neighbours. Each receives
            // the controller's callbacks for click lookup, answer refresh, end state and step
            // counting.
            GameModule module = (GameModule)_module;

            SearchModule(module, (i, j) =>
            {
                module.chessList.Add(new ItemChessModule()
                {
                    entity = Entity.None,
                    block = Block.White,
                    top = null,
                    down = null,
                    left = null,
                    right = null,
                    blockAsset = "",
                    pieceAsset = "",
                    isClick = false,
                    CheckClick = CheckClearClick,
                    ShowAnswerNum = ShowAnswer,
                    GetOverState = OverState,
                    AddStep = AddStepNum
                });
                // The cell just added is also keyed by its (column, row) position. Dictionary.Add
                // throws on a position that is already present, which is why SetModule empties
                // pos2Module first.
                module.pos2Module.Add(new Vector2Int(i, j), (ItemChessModule)module.chessList[module.chessList.Count - 1]);
            });
        }

        //设置上下关系
        private void SetChessRelation()
        {
            // Needs every cell in pos2Module, so it runs after CreateChessBoard; ContainsKey
            // filters out positions off the board.
            GameModule module = (GameModule)_module;

            SearchModule(module, (i, j) =>
            {
                // top is linked to row j-1, down to row j+1, left to column i-1, and right to
                // column i+1. Edge cells leave the missing side as null.
                Vector2Int pos = new Vector2Int(i, j);
                Vector2Int topPos = new Vector2Int(i, j - 1);
                Vector2Int downPos = new Vector2Int(i, j + 1);
                Vector2Int leftPos = new Vector2Int(i - 1, j);
                Vector2Int rightPos = new Vector2Int(i + 1, j);

                if (module.pos2Module.ContainsKey(topPos))
                {
                    module.pos2Module[pos].top = module.pos2Module[topPos];
                }

                if (module.pos2Module.ContainsKey(downPos))
                {
                    module.pos2Module[pos].down = module.pos2Module[downPos];
                }

                if (module.pos2Module.ContainsKey(leftPos))
                {
                    module.pos2Module[pos].left = module.pos2Module[leftPos];
                }

                if (module.pos2Module.ContainsKey(rightPos))
                {
                    module.pos2Module[pos].right = module.pos2Module[rightPos];
                }
            });
        }

        //展示棋子
        public void ShowChessPiece()
        {
            // Recomputes every cell's display from the fire positions. Fire cells turn black.
            // Other cells take a food entity and a yellow block when 1–4 orthogonal neighbours
            // hold fire, or go back to empty and white when none do.
            GameModule module = (GameModule)_module;

            for (int j = 0; j < module.chessList.Count; j++)
            {
                ItemChessModule icm = (ItemChessModule)module.chessList[j];
                if (icm.entity != Entity.RedFire)
                {
                    int fireNum = ComputeOutSideFireNum(icm);
                    if (fireNum > 0)
                    {
                        // A cell has at most four neighbours, so cases 1 to 4 cover every positive
                        // count and the default branch is not reached.
                        switch (fireNum)
                        {
                            case 1:
                                icm.entity = Entity.OneFood;
                                break;

                            case 2:
                                icm.entity = Entity.TwoFood;
                                break;

                            case 3:
                                icm.entity = Entity.ThreeFood;
                                break;

                            case 4:
                                icm.entity = Entity.FourFood;
                                break;

                            default:
                                break;
                        }
                        icm.block = Block.Yellow;
                    }
                    else
                    {
                        icm.entity = Entity.None;
                        icm.block = Block.White;
                    }
                }
                else
                {
                    icm.block = Block.Black;
                }
            }
        }

        //计算棋子周围的子弹的方法
        private int ComputeOutSideFireNum(ItemChessModule icm)
        {
            // Checks only the four orthogonal links, and a null link at the board edge counts as
            // no fire. A cell with fire above it and to its left returns 2.
            int num = 0;

            if (icm.top != null && icm.top.entity == Entity.RedFire)
            {
                num = num + 1;
            }
            if (icm.down != null && icm.down.entity == Entity.RedFire)
            {
                num = num + 1;
            }
            if (icm.left != null && icm.left.entity == Entity.RedFire)
            {
                num = num + 1;
            }
            if (icm.right != null && icm.right.entity == Entity.RedFire)
            {
                num = num + 1;
            }

            return num;
        }

        //计算棋子数量
        private void CreatePieceNum(out byte one, out byte two, out byte three, out byte four)
        {
            // Refreshes the entities first, so the counts always match the current fire layout;
            // this also overwrites every non-fire cell's entity.
            ShowChessPiece();
            // The totals are bytes; even an 8x8 board has only 64 cells, well within range.
            byte oneNum = 0;
            byte twoNum = 0;
            byte threeNum = 0;
            byte fourNum = 0;

            // Counts cells by entity; fire cells and empty cells fall into none of the four
            // totals.
            SearchModule(_module, (i, j) =>
            {
                ItemChessModule icm = ((GameModule)_module).pos2Module[new Vector2Int(i, j)];
                if (icm.entity == Entity.OneFood)
                {
                    oneNum++;
                }
                if (icm.entity == Entity.TwoFood)
                {
                    twoNum++;
                }
                if (icm.entity == Entity.ThreeFood)
                {
                    threeNum++;
                }
                if (icm.entity == Entity.FourFood)
                {
                    fourNum++;
                }
            });

            one = oneNum;
            two = twoNum;
            three = threeNum;
            four = fourNum;
        }

        //清理棋盘
        private void ClearChessBoard()
        {
            // Resets every cell to white and empty, removing both fire and food so CreateFireToPos
            // can place a fresh set.
            SearchModule(_module, (i, j) =>
            {
                ItemChessModule icm = ((GameModule)_module).pos2Module[new Vector2Int(i, j)];
                icm.block = Block.White;
                icm.entity = Entity.None;
            });
        }

        //生成子弹的位置
        private void CreateFireToPos()
        {
            GameModule module = (GameModule)_module;

            // A cell that already holds fire is retried by stepping i back, so exactly fireNum
            // distinct cells get fire. The loop ends because fireNum is below the cell count for
            // every board size.
            for (int i = 0; i < module.fireNum; i++)
            {
                // The integer Range excludes its upper bound, so x is 0..width-1 and y is
                // 0..height-1.
                var x = UnityEngine.Random.Range(0, module.width);
                var y = UnityEngine.Random.Range(0, module.height);

                Vector2Int v = new Vector2Int(x, y);
                ItemChessModule icm = module.pos2Module[v];
                if (icm.entity == Entity.RedFire)
                {
                    i--;
                }
                else
                {
                    icm.entity = Entity.RedFire;
                }
            }
        }

        //计算信息相等
        private bool AnswerEqualsQuestion()
        {
            // True when all four counts of the current layout equal the targets; ActionGame uses
            // it to reject starting layouts that would already be solved.
            GameModule module = (GameModule)_module;
            CreatePieceNum(out byte one, out byte two, out byte three, out byte four);

            return (module.oneQ == one && module.twoQ == two && module.threeQ == three && module.fourQ == four);
        }

        //展示答案
        public void ShowAnswer()
        {
            // Recomputes the layout and writes the four counts to the answer texts; every cell
            // receives this method as ShowAnswerNum.
            GameModule module = (GameModule)_module;
            ShowChessPiece();

            CreatePieceNum(out byte one, out byte two, out byte three, out byte four);

            Tex_OneA.text = one.ToString();
            Tex_TwoA.text = two.ToString();
            Tex_ThreeA.text = three.ToString();
            Tex_FourA.text = four.ToString();
        }

        public override void Update()
        {
            base.Update();

            // Nothing runs between rounds: isOver is true after a win, after a timeout, and before
            // the first ActionGame.
            if(isOver != true)
            {
                GameModule module = (GameModule)_module;

                // Each answer text turns green when it equals its target and black otherwise; the
                // color is written only when it changes.
                if (Tex_OneA.text.Equals(module.oneQ.ToString()) && Tex_OneA.color != Color.green)
                {
                    Tex_OneA.color = Color.green;
                }
                else if (!Tex_OneA.text.Equals(module.oneQ.ToString()) && Tex_OneA.color != Color.black)
                {
                    Tex_OneA.color = Color.black;

                }

                if (Tex_TwoA.text.Equals(module.twoQ.ToString()) && Tex_TwoA.color != Color.green)
                {
                    Tex_TwoA.color = Color.green;
                }
                else if (!Tex_TwoA.text.Equals(module.twoQ.ToString()) && Tex_TwoA.color != Color.black)
                {
                    Tex_TwoA.color = Color.black;
                }

                if (Tex_ThreeA.text.Equals(module.threeQ.ToString()) && Tex_ThreeA.color != Color.green)
                {
                    Tex_ThreeA.color = Color.green;
                }
                else if (!Tex_ThreeA.text.Equals(module.threeQ.ToString()) && Tex_ThreeA.color != Color.black)
                {
                    Tex_ThreeA.color = Color.black;
                }

                if (Tex_FourA.text.Equals(module.fourQ.ToString()) && Tex_FourA.color != Color.green)
                {
                    Tex_FourA.color = Color.green;
                }
                else if (!Tex_FourA.text.Equals(module.fourQ.ToString()) && Tex_FourA.color != Color.black)
                {
                    Tex_FourA.color = Color.black;
                }

                // The comparison is by text, so it relies on ShowAnswer having refreshed the texts
                // after the last change. A full match is checked before the time limit, so it wins
                // even on the frame the timer would expire.
                if (Tex_OneA.text.Equals(module.oneQ.ToString()) && Tex_TwoA.text.Equals(module.twoQ.ToString()) && Tex_ThreeA.text.Equals(module.threeQ.ToString()) && Tex_FourA.text.Equals(module.fourQ.ToString()))
                {
                    isOver = true;
                    Btn_Gooning.gameObject.SetActive(true);

                }
                else if (nowTime > module.timeCD)
                {
                    // Time is up: the round ends, the accumulated rankNum is saved to the ranking,
                    // and the end button appears.
                    isOver = true;
                    SaveRankNum();
                    Btn_Overing.gameObject.SetActive(true);
                }
                else
                {
                    // nowTime advances by frame time and the bar empties linearly: with timeCD at
                    // 180, fillAmount after 90 seconds is 1 - 90 / 180 = 0.5.
                    nowTime += Time.deltaTime;
                    TimeCountDown.fillAmount = 1 - nowTime / module.timeCD;
                }
            }
        }

        /// <summary>
        /// Merges the current score into the stored ranking and keeps the best ten, highest first.
        /// It saves them in PlayerPrefs under "Rank" as one string with each score followed by "_".
        /// </summary>
        public void SaveRankNum()
        {
            List<uint> rankData = LoadRankNum();
            string str = string.Empty;

            GameModule module = (GameModule)_module;

            if (rankData != null && rankData.Count != 0)
            {
                // A score of 0 is never added, though the earlier scores are still re-sorted and
                // rewritten. With 50_20_ stored and a score of 30, the saved string becomes
                // 50_30_20_.
                if (module.rankNum != 0)
                {
                    rankData.Add(module.rankNum);
                }
                rankData.Sort((x, y) => -x.CompareTo(y));
                // Only the first ten scores after sorting are written, so lower ones drop out on
                // each save.
                for (int i = 0; i < 10 && i < rankData.Count; i++)
                {
                    var data = rankData[i].ToString() + "_";
                    str += data;
                }
            }
            else
            {
                // With no earlier ranking and a zero score, an empty string is saved, which
                // LoadRankNum reads back as an empty list.
                if (module.rankNum != 0)
                {
                    str = module.rankNum.ToString() + "_";
                }
            }

            PlayerPrefs.SetString("Rank", str);
        }

        /// <summary>
        /// Returns null when no ranking has been saved; otherwise it returns the stored scores
        /// sorted from high to low.
        /// </summary>
        public List<uint> LoadRankNum()
        {
            if (PlayerPrefs.HasKey("Rank"))
            {
                var str = PlayerPrefs.GetString("Rank");
                List<uint> res = new List<uint>();
                // The trailing "_" leaves an empty last piece, which the empty check skips; any
                // other non-numeric piece makes uint.Parse throw.
                var sr = str.Split('_');

                for (int i = 0; i < sr.Length; i++)
                {
                    if (!string.IsNullOrEmpty(sr[i]))
                    {
                        res.Add(uint.Parse(sr[i]));
                    }
                }
                res.Sort((x, y) => -x.CompareTo(y));

                return res;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Finds a cell whose isClick flag is set, clears that flag and returns the cell, or
        /// returns null when no flag is set. The return inside the lambda ends only that one call,
        /// so the scan continues: if several cells are flagged, all are cleared and the last one in
        /// row order is returned.
        /// </summary>
        private ItemChessModule CheckClearClick()
        {
            GameModule gm = (GameModule)_module;
            ItemChessModule retIcm = null;

            SearchModule(gm, (i, j) =>
            {
                var icm = gm.pos2Module[new Vector2Int(i, j)];
                if (icm.isClick == true)
                {
                    retIcm = icm;
                    icm.isClick = false;
                    return;
                }
            });

            return retIcm;
        }

        private bool OverState()
        {
            return isOver;
        }

        /// <summary>
        /// A cell calls this through AddStep; the step total decides the score that Next awards.
        /// </summary>
        private void AddStepNum()
        {
            ((GameModule)_module).stepNum++;
        }

        //删除UI的方法
        private void Delete()
        {

            // Empties both cell containers and closes the board's list controller. The controller
            // reference is kept, so the next SetModule rebinds it instead of adding a new list.
            GameModule module = (GameModule)_module;

            module.chessList.Clear();
            module.pos2Module.Clear();
            _chessBoardCtrl.Close();
        }

        [UIFunction("结束")]
        public void Over()
        {
            // Shows the waiting image, which ActionGame hides again once the new board is ready.
            Img_Waiting.gameObject.SetActive(true);
            Delete();

            // A null module starts over from level 1 with rankNum 0. Btn_Overing is activated only
            // after a timeout, and the timeout has already saved the score.
            ActionGame(null);
        }

        [UIFunction("继续")]
        public void Next()
        {
            GameModule module = (GameModule)_module;

            // Fewer steps give more points: 1–5 steps earn 30, and each further block of five
            // steps earns one less, down to 2 for 141–145. Zero steps, or more than 145, earn 1.
            // For example, 12 steps add 28.
            if (module.stepNum >= 1 && module.stepNum <= 5)
            {
                module.rankNum += 30;
            }
            else if (module.stepNum >= 6 && module.stepNum <= 10)
            {
                module.rankNum += 29;
            }
            else if (module.stepNum >= 11 && module.stepNum <= 15)
            {
                module.rankNum += 28;
            }
            else if (module.stepNum >= 16 && module.stepNum <= 20)
            {
                module.rankNum += 27;
            }
            else if (module.stepNum >= 21 && module.stepNum <= 25)
            {
                module.rankNum += 26;
            }
            else if (module.stepNum >= 26 && module.stepNum <= 30)
            {
                module.rankNum += 25;
            }
            else if (module.stepNum >= 31 && module.stepNum <= 35)
            {
                module.rankNum += 24;
            }
            else if (module.stepNum >= 36 && module.stepNum <= 40)
            {
                module.rankNum += 23;
            }
            else if (module.stepNum >= 41 && module.stepNum <= 45)
            {
                module.rankNum += 22;
            }
            else if (module.stepNum >= 46 && module.stepNum <= 50)
            {
                module.rankNum += 21;
            }
            else if (module.stepNum >= 51 && module.stepNum <= 55)
            {
                module.rankNum += 20;
            }
            else if (module.stepNum >= 56 && module.stepNum <= 60)
            {
                module.rankNum += 19;
            }
            else if (module.stepNum >= 61 && module.stepNum <= 65)
            {
                module.rankNum += 18;
            }
            else if (module.stepNum >= 66 && module.stepNum <= 70)
            {
                module.rankNum += 17;
            }
            else if (module.stepNum >= 71 && module.stepNum <= 75)
            {
                module.rankNum += 16;
            }
            else if (module.stepNum >= 76 && module.stepNum <= 80)
            {
                module.rankNum += 15;
            }
            else if (module.stepNum >= 81 && module.stepNum <= 85)
            {
                module.rankNum += 14;
            }
            else if (module.stepNum >= 86 && module.stepNum <= 90)
            {
                module.rankNum += 13;
            }
            else if (module.stepNum >= 91 && module.stepNum <= 95)
            {
                module.rankNum += 12;
            }
            else if (module.stepNum >= 96 && module.stepNum <= 100)
            {
                module.rankNum += 11;
            }
            else if (module.stepNum >= 101 && module.stepNum <= 105)
            {
                module.rankNum += 10;
            }
            else if (module.stepNum >= 106 && module.stepNum <= 110)
            {
                module.rankNum += 9;
            }
            else if (module.stepNum >= 111 && module.stepNum <= 115)
            {
                module.rankNum += 8;
            }
            else if (module.stepNum >= 116 && module.stepNum <= 120)
            {
                module.rankNum += 7;
            }
            else if (module.stepNum >= 121 && module.stepNum <= 125)
            {
                module.rankNum += 6;
            }
            else if (module.stepNum >= 126 && module.stepNum <= 130)
            {
                module.rankNum += 5;
            }
            else if (module.stepNum >= 131 && module.stepNum <= 135)
            {
                module.rankNum += 4;
            }
            else if (module.stepNum >= 136 && module.stepNum <= 140)
            {
                module.rankNum += 3;
            }
            else if (module.stepNum >= 141 && module.stepNum <= 145)
            {
                module.rankNum += 2;
            }
            else
            {
                module.rankNum += 1;
            }

            // ActionGame then reuses this module, so the level rises by one and rankNum keeps the
            // running total.
            Img_Waiting.gameObject.SetActive(true);
            Delete();

            ActionGame((GameModule)_module);
        }

        [UIFunction("步数对话框")]
        public void ShowHelpingDialogue()
        {
            // Opens the StepingDialogue panel with an empty Step2RankModule; that panel's
            // controller can only close it.
            CreateDialogue("StepingDialogue", new Step2RankModule(""));
        }

        [UIFunction("排行对话框")]
        public void ShowRankingDialogue()
        {
            // Builds one ItemRankModule per saved score. LoadRankNum sorts from high to low, so
            // the highest score gets Rank 1, and with no saved ranking the dialogue gets an empty
            // list.
            RankingModule rm = new RankingModule("");
            rm.RankList = new List<LogicModuleBase>();

            List<uint> rankData = LoadRankNum();
            if (rankData != null)
            {
                for (int i = 0; i < rankData.Count; i++)
                {
                    rm.RankList.Add(new ItemRankModule()
                    {
                        Rank = i + 1,
                        Num = rankData[i]
                    });
                }
            }

            CreateDialogue("RankingDialogue", rm);
        }

        [UIFunction("设置对话框")]
        public void ShowSettingDialogue()
        {
            // The settings dialogue receives SaveRankNum so its buttons can store the current
            // score before going back or quitting.
            CreateDialogue("SettingDialogue", new SettingModule("")
            {
                SaveRank = SaveRankNum
            });
        }

    }
}
