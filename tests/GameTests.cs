/*
 * Plays the game through the example host: each test starts the launcher with Program.Start, plays
 * frames with Program.Run and fires window functions by name, then checks module fields and the
 * shown elements. The helpers reach the GameUIController in the first window, its GameModule and
 * board cells, and the four shown answers and goals. UIRouter.Instance, DBMgr.Instance and the
 * PlayerPrefs file are shared static state, so tests that depend on saved ranks delete that file
 * first.
 */
using Example;
using IxlaTia;
using PeldeBex;
using Summoner;
using Summoner.DB;
using Summoner.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test starts the game as the example does and plays it through the windows' functions.
    /// </summary>
    public class GameTests
    {
        /// <summary>
        /// Kept so that Frame and the quit message reach the launcher that the last StartGame made.
        /// </summary>
        private GameLauncher _launcher;

        /// <summary>
        /// One frame is played so the board items exist before a click; the panel is Windows[0]
        /// because InitPanel clears the list and adds it first.
        /// </summary>
        private GameUIController StartGame()
        {
            _launcher = Program.Start();
            Frame();
            return (GameUIController)UIRouter.Instance.Windows[0];
        }

        private void Frame()
        {
            Program.Run(_launcher, Program.FrameTime);
        }

        private static UIControllerBase Top => UIRouter.Instance.Windows.Last();

        private static GameModule Module(GameUIController game) => (GameModule)game.Module;

        /// <summary>
        /// Cells in chessList order.
        /// </summary>
        private static List<ItemChessModule> Cells(GameUIController game) => Module(game).chessList.Cast<ItemChessModule>().ToList();

        /// <summary>
        /// Throws when that element is not a Text; module values are always shown as Text.
        /// </summary>
        private static string Shown(UIControllerBase window, string element) => ((Text)window.Holder.Elements[element]).text;

        private static string[] Answers(GameUIController game) => new[] { game.Tex_OneA.text, game.Tex_TwoA.text, game.Tex_ThreeA.text, game.Tex_FourA.text };

        /// <summary>
        /// Goals turn the target numbers into strings so they compare directly with the shown
        /// answers.
        /// </summary>
        private static string[] Goals(GameModule module) => new[] { module.oneQ, module.twoQ, module.threeQ, module.fourQ }.Select(q => q.ToString()).ToArray();

        /// <summary>
        /// Single fails unless exactly one item shows that cell.
        /// </summary>
        private static void Click(GameUIController game, ItemChessModule cell)
        {
            Assert.True(game.Lists[0].Items.Single(item => item.Module == cell).Fire("点击格子"));
        }

        [Fact]
        public void StartOpensLevelOneAndQuitDisposesTheDatabase()
        {
            GameUIController game = StartGame();
            GameModule module = Module(game);

            Assert.Equal("127.0.0.1", AssetPath.NetPath);
            Assert.NotNull(DBMgr.Instance.Database);
            // Level 1 is a 3 by 3 board with 3 fires.
            Assert.Equal((1, 3, 3, 3), (module.level, module.width, module.height, module.fireNum));
            Assert.Equal(9, game.Lists[0].Items.Count);
            Assert.Equal(3, Cells(game).Count(c => c.entity == Entity.RedFire));
            Assert.Equal(new[] { "一号问题", "二号问题", "三号问题", "四号问题" }.Select(q => Shown(game, q)), Goals(module));
            // A new board never starts already solved.
            Assert.NotEqual(Goals(module), Answers(game));
            Assert.False(game.Btn_Overing.gameObject.activeSelf || game.Btn_Gooning.gameObject.activeSelf || game.Img_Waiting.gameObject.activeSelf);
            Assert.True(game.TimeCountDown.fillAmount > 0.99f);

            _launcher.SendMessage("OnApplicationQuit");
            // Quitting leaves the database null.
            Assert.Null(DBMgr.Instance.Database);
        }

        [Fact]
        public void MoveCountsAgainAndNothingMovesOnceTheRoundIsOver()
        {
            GameUIController game = StartGame();
            ItemChessModule fire = Cells(game).First(c => c.entity == Entity.RedFire);
            ItemChessModule empty = Cells(game).First(c => c.entity != Entity.RedFire);

            // Nothing selected, then a fire selected and dropped again: nothing moves.
            Click(game, empty);
            Click(game, fire);
            Click(game, fire);
            Click(game, empty);
            Assert.Equal(Entity.RedFire, fire.entity);

            Click(game, fire);
            Click(game, empty);
            // One frame updates the shown step count and the answers.
            Frame();
            Assert.Equal(Entity.RedFire, empty.entity);
            Assert.NotEqual(Entity.RedFire, fire.entity);
            Assert.Equal("1", Shown(game, "当前步数"));
            Assert.Equal(new[] { Entity.OneFood, Entity.TwoFood, Entity.ThreeFood, Entity.FourFood }.Select(e => Cells(game).Count(c => c.entity == e).ToString()), Answers(game));
            Text[] answers = { game.Tex_OneA, game.Tex_TwoA, game.Tex_ThreeA, game.Tex_FourA };
            for (int i = 0; i < 4; i++)
            {
                // An answer turns green when it matches its goal and black otherwise.
                Assert.Equal(answers[i].text == Goals(Module(game))[i] ? Color.green : Color.black, answers[i].color);
            }

            // Plays past the point where TimeOutSavesTheScoreAndOverRestarts sees the round end;
            // after that, clicks change nothing and the step count stays 1.
            Program.Run(_launcher, 181);
            List<Entity> board = Cells(game).Select(c => c.entity).ToList();
            Click(game, empty);
            Click(game, fire);
            Assert.Equal(board, Cells(game).Select(c => c.entity));
            Assert.Equal(1u, Module(game).stepNum);
        }

        [Fact]
        public void WinShowsNextAndNextScoresAndStartsTheNextLevel()
        {
            GameUIController game = StartGame();
            GameModule module = Module(game);
            Click(game, Cells(game).First(c => c.entity == Entity.RedFire));
            Click(game, Cells(game).First(c => c.entity != Entity.RedFire));
            // Setting the goals to the current answers makes the board count as solved on the next
            // frame, which shows the continue button.
            byte[] answers = Answers(game).Select(byte.Parse).ToArray();
            (module.oneQ, module.twoQ, module.threeQ, module.fourQ) = (answers[0], answers[1], answers[2], answers[3]);
            Frame();
            Assert.True(game.Btn_Gooning.gameObject.activeSelf);

            List<ItemChessModule> oldBoard = Cells(game);
            Assert.True(game.Fire("继续"));
            Frame();
            // One step scores 30, moves to level 2 and resets the step count.
            Assert.Equal((30u, 2, 0u), (module.rankNum, module.level, module.stepNum));
            Assert.Equal("30", Shown(game, "当前积分"));
            // The next level builds all new cells; level 2 is still 3 by 3.
            Assert.Empty(Cells(game).Intersect(oldBoard));
            Assert.Equal(9, game.Lists[0].Items.Count);
            Assert.False(game.Btn_Gooning.gameObject.activeSelf);
        }

        [Fact]
        public void StepTableGivesThePoints()
        {
            GameUIController game = StartGame();
            GameModule module = Module(game);
            // Step counts paired with the points that "继续" is expected to add; scores add up, so
            // each check measures the difference in rankNum.
            var table = new (uint steps, uint points)[] { (0, 1), (1, 30), (5, 30), (6, 29), (50, 21), (51, 20), (140, 3), (141, 2), (145, 2), (146, 1) };

            foreach (var (steps, points) in table)
            {
                uint before = module.rankNum;
                module.stepNum = steps;
                // Fired without a won round, and the points are still expected.
                game.Fire("继续");
                Assert.Equal(points, module.rankNum - before);
            }
        }

        [Fact]
        public void BoardSizeAndFiresFollowTheLevel()
        {
            GameUIController game = StartGame();
            GameModule module = Module(game);
            // Side length for levels 1 to 21.
            int[] sides = { 3, 3, 3, 4, 4, 4, 5, 5, 5, 5, 6, 6, 6, 6, 6, 7, 7, 7, 7, 7, 8 };

            for (int level = 1; level <= sides.Length; level++)
            {
                Assert.Equal((level, sides[level - 1], sides[level - 1]), (module.level, module.width, module.height));
                // The grid has one column per cell of width, so the board prints row by row.
                Assert.Equal(module.width, game.chessBoardRect.GetComponent<GridLayoutGroup>().constraintCount);
                // For 3 by 3, 9/2-2 is 2, so the upper bound is raised to 3; for 8 by 8 it is 30.
                Assert.InRange(module.fireNum, 3, Math.Max(3, module.width * module.height / 2 - 2));
                Assert.Equal(module.fireNum, Cells(game).Count(c => c.entity == Entity.RedFire));
                Assert.NotEqual(Goals(module), Answers(game));
                game.Fire("继续");
            }
        }

        [Fact]
        public void NeighboursLinkAndFiresAreCounted()
        {
            GameUIController game = StartGame();
            // From the checks below, x is the column and y is the row: At(1,0) is right of
            // At(0,0), and cells on the top or left edge have null neighbours on that side.
            Dictionary<Vector2Int, ItemChessModule> cells = Module(game).pos2Module;
            ItemChessModule At(int x, int y) => cells[new Vector2Int(x, y)];

            Assert.Equal(new[] { null, At(1, 0), null, At(0, 1) }, new[] { At(0, 0).top, At(0, 0).right, At(0, 0).left, At(0, 0).down });
            Assert.Equal(new[] { At(1, 0), At(1, 2), At(0, 1), At(2, 1) }, new[] { At(1, 1).top, At(1, 1).down, At(1, 1).left, At(1, 1).right });
            Assert.Equal(new ItemChessModule[] { null, null }, new[] { At(2, 2).down, At(2, 2).right });

            // Fires round the middle: it has four, each corner two. Without the bottom one: the
            // middle has three, the top corners two, the bottom corners one.
            foreach (var (fires, counts) in new[] { (4, new[] { "0", "4", "0", "1" }), (3, new[] { "2", "2", "1", "0" }) })
            {
                Cells(game).ForEach(c => c.entity = Entity.None);
                // The board is cleared, then the first `fires` of the four cells around the middle
                // get fires; ShowAnswer recounts without a frame.
                new[] { At(1, 0), At(0, 1), At(2, 1), At(1, 2) }.Take(fires).ToList().ForEach(c => c.entity = Entity.RedFire);
                game.ShowAnswer();
                Assert.Equal(counts, Answers(game));
            }
        }

        [Fact]
        public void TimeOutSavesTheScoreAndOverRestarts()
        {
            // Deletes saved ranks so only this round's score is saved.
            File.Delete(PlayerPrefs.FilePath);
            GameUIController game = StartGame();
            GameModule module = Module(game);
            module.rankNum = 40;

            // After 179 seconds the round is still on; 2 more end it, which saves the score as
            // "40_".
            Program.Run(_launcher, 179);
            Assert.False(game.Btn_Overing.gameObject.activeSelf);
            Program.Run(_launcher, 2);
            Assert.True(game.Btn_Overing.gameObject.activeSelf);
            Assert.Equal("40_", PlayerPrefs.GetString("Rank"));

            // "结束" restarts at level 1 with score 0 and hides the end button.
            Assert.True(game.Fire("结束"));
            Assert.Equal((1, 0u), (Module(game).level, Module(game).rankNum));
            Assert.False(game.Btn_Overing.gameObject.activeSelf);
        }

        [Fact]
        public void SaveRankKeepsTheBestTenAndLeavesOutZero()
        {
            File.Delete(PlayerPrefs.FilePath);
            GameUIController game = StartGame();
            GameModule module = Module(game);

            // With no saved ranks the load gives null; saving a score of 0 writes an empty list,
            // which loads as empty rather than null.
            Assert.Null(game.LoadRankNum());
            game.SaveRankNum();
            Assert.Empty(game.LoadRankNum());
            module.rankNum = 5;
            game.SaveRankNum();
            Assert.Equal("5_", PlayerPrefs.GetString("Rank"));

            // Ranks are kept highest first, each followed by "_", at most ten: adding 0 only sorts
            // and drops 1, and adding 12 pushes out 2.
            PlayerPrefs.SetString("Rank", "1_2_3_4_5_6_7_8_9_10_11_");
            module.rankNum = 0;
            game.SaveRankNum();
            Assert.Equal("11_10_9_8_7_6_5_4_3_2_", PlayerPrefs.GetString("Rank"));
            module.rankNum = 12;
            game.SaveRankNum();
            Assert.Equal(new uint[] { 12, 11, 10, 9, 8, 7, 6, 5, 4, 3 }, game.LoadRankNum());
        }

        [Fact]
        public void RankingListsTheSavedScoresAnewEachTime()
        {
            GameUIController game = StartGame();
            // Each saved string and the expected rank and score rows, highest first; null deletes
            // the file and expects no rows.
            var saved = new[] { ("30_90_", new[] { "1 90", "2 30" }), ("50_", new[] { "1 50" }), (null, new string[0]) };

            foreach (var (rank, rows) in saved)
            {
                if (rank == null)
                {
                    File.Delete(PlayerPrefs.FilePath);
                }
                else
                {
                    PlayerPrefs.SetString("Rank", rank);
                }
                game.Fire("排行对话框");
                RankingController ranking = Assert.IsType<RankingController>(Top);
                // A frame is needed because the list makes its items on update.
                Frame();
                Assert.Equal(rows, ranking.rankCtr.Items.Select(item => Shown(item, "排名") + " " + Shown(item, "分数")));
                Assert.True(ranking.Fire("关闭窗口"));
                Assert.Same(game, Top);
            }
        }

        [Fact]
        public void StepTableDialogueOpensAndCloses()
        {
            GameUIController game = StartGame();
            Assert.True(game.Fire("步数对话框"));
            Assert.True(Assert.IsType<Step2RankController>(Top).Fire("关闭窗口"));
            Assert.Same(game, Top);
        }

        [Fact]
        public void SettingsSaveCloseAndQuit()
        {
            File.Delete(PlayerPrefs.FilePath);
            GameUIController game = StartGame();
            bool quit = false;
            Action onQuit = () => quit = true;

            Module(game).rankNum = 60;
            game.Fire("设置对话框");
            // "存储分数" saves the score and closes the dialogue.
            Assert.True(Assert.IsType<SettingController>(Top).Fire("存储分数"));
            Assert.Equal("60_", PlayerPrefs.GetString("Rank"));
            Assert.Same(game, Top);

            game.Fire("设置对话框");
            Assert.True(Top.Fire("关闭窗口"));
            Assert.Same(game, Top);

            Application.quitting += onQuit;
            Module(game).rankNum = 70;
            game.Fire("设置对话框");
            Top.Fire("退出游戏");
            // The handler is removed because the event is static and shared by every test.
            Application.quitting -= onQuit;
            Assert.True(quit);
            // Quitting also saves, and 70 goes in ahead of 60.
            Assert.Equal("70_60_", PlayerPrefs.GetString("Rank"));
        }

        [Fact]
        public void LoginAndLobbyPassTheirCallsThrough()
        {
            // Start, Update, End and Dispose run in order on each; the test passes if none of them
            // throws.
            foreach (BaseController controller in new BaseController[] { new LoginController(), new LobbyController() })
            {
                controller.Start();
                controller.Update();
                controller.End();
                controller.Dispose();
            }
        }
    }
}
