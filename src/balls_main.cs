using System;
using Graph = GraphABC.GraphABC;
using PSys = PABCSystem.PABCSystem;

namespace e
{
    [ReferencedModules(4, "\u0010__RedirectIOMode\u0008graphABC\nPABCSystem\u000EPABCExtensions")]
    public class Program
    {
        /// <summary>
        /// Entry point: the modules must be initialized before RunGame, because initialization
        /// registers the locale settings and starts the graphics module that RunGame draws with.
        /// RunGame returns only when the player declines a replay, and the system module is
        /// finalized after that.
        /// </summary>
        public static void Main()
        {
            balls.balls.InitializeModules();
            balls.balls.ResetAnswer();
            balls.balls.RunGame();
            PABCSystem.PABCSystem.__FinalizeModule__();
        }
    }
}

namespace balls
{
    [GameMarker]
    public class balls
    {
        /// <summary>
        /// Ball position is in whole window pixels and angle is in degrees as typed by the player.
        /// Each barrier is stored as left, top, right and bottom edges, and RunGame reassigns those
        /// edges on every frame.
        /// </summary>
        public static int ballX, ballY, angle, goodBarrierLeft, goodBarrierTop, goodBarrierRight, goodBarrierBottom, badBarrierLeft, badBarrierTop, badBarrierRight, badBarrierBottom, bad_yes;
        /// <summary>
        /// Velocities are in pixels per unit of time, and timeStep turns them into a per-frame
        /// displacement. alfa is the typed angle converted to radians.
        /// </summary>
        public static double initialSpeed, SpareSpeed, velocityX, velocityY, timeStep, alfa;
        /// <summary>
        /// ballHitBadBarrier is set by clash_bad_barrier, ends the current flight and makes the
        /// next pass of the outer loop ask about a replay. The two other flags keep the input
        /// prompts repeating.
        /// </summary>
        public static bool ballHitBadBarrier, fool_flag, fool_flag1;
        public static string userAnswer;
        public static bool modulesInitialized;

        /// <summary>
        /// Runs the whole session: the instructions, then repeated shots. Each shot reads an angle
        /// and a speed, then animates frames until the ball slows to a stop or touches the bad
        /// barrier.
        /// </summary>
        public static void RunGame()
        {
            Graph.SetWindowSize(1000, 700);
            Graph.SetWindowPos(0, 0);
            Graph.FloodFill(1, 1, Graph.clMoneyGreen);
            Graph.SetFontSize(30);
            Graph.SetFontName("advokat modern");
            Nachal();
            initialSpeed = 1;
            ballHitBadBarrier = false;

            // Each pass first handles a loss from the previous shot, if there was one, and then
            // plays one new shot. Answering N or n is the only way out of the loop.
            while (true)
            {
                if (ballHitBadBarrier)
                {
                    Graph.ClearWindow(Graph.clMoneyGreen);
                    printtext(25, 200, "Вы проиграли!");
                    Graph.Redraw();
                    Graph.ClearWindow(Graph.clMoneyGreen);
                    Graph.Redraw();
                    printtext(300, 200, "Хотите повторить? Y/N");
                    Graph.SetBrushStyle(GraphABC.BrushStyleType.bsSolid);
                    Graph.Redraw();
                    PSys.Read(ref userAnswer);
                    PSys.Readln();
                    Graph.ClearWindow(Graph.clMoneyGreen);
                    // The comparison is an exact, case-sensitive string match, so only the four
                    // single letters are accepted; "yes" or "Y " causes another prompt.
                    while (userAnswer != "N" && userAnswer != "n" && userAnswer != "Y" && userAnswer != "y")
                    {
                        printtext(400, 200, "Вы ввели некорректное значение");
                        PSys.Sleep(400);
                        Graph.Redraw();
                        Graph.ClearWindow(Graph.clMoneyGreen);
                        printtext(400, 201, "Попробуйте еще раз");
                        PSys.Sleep(1000);
                        Graph.Redraw();
                        Graph.ClearWindow(Graph.clMoneyGreen);
                        printtext(400, 200, "Хотите повторить? Y/N");
                        Graph.Redraw();
                        PSys.Read(ref userAnswer);
                        PSys.Readln();
                        Graph.ClearWindow(Graph.clMoneyGreen);
                    }
                    if (userAnswer == "N" || userAnswer == "n")
                    {
                        printtext(400, 200, "До новых встреч!");
                        Graph.Redraw();
                        break;
                    }
                    else if (userAnswer == "Y" || userAnswer == "y")
                    {
                        printtext(400, 200, "Попробуем еще раз!");
                        Graph.Redraw();
                        PSys.Sleep(1000);
                        Graph.ClearWindow(Graph.clMoneyGreen);
                        ballHitBadBarrier = false;
                    }
                }

                // Any exception from Read, such as text that is not a number, marks the input as
                // bad, and the same prompt is shown again.
                do
                {
                    try
                    {
                        printtext(270, 200, "Введите значение угла");
                        Graph.Redraw();
                        PSys.Read(ref angle);
                        PSys.Readln();
                        fool_flag = false;
                    }
                    catch (Exception)
                    {
                        fool_flag = true;
                    }
                } while (fool_flag);

                Graph.ClearWindow(Graph.clMoneyGreen);

                do
                {
                    fool_flag1 = false;
                    try
                    {
                        printtext(170, 200, "Установите начальную скорость шара");
                        Graph.Redraw();
                        PSys.Read(ref initialSpeed);
                        PSys.Readln();
                        fool_flag1 = false;
                    }
                    catch (Exception)
                    {
                        fool_flag1 = true;
                    }
                } while (fool_flag1);

                // Worked example: an angle of 45 and a speed of 100 give velocityX = velocityY ≈
                // 70.7, so the ball moves about 3.5 px per frame on each axis. Window y grows
                // downward, so a positive angle sends the ball down.
                timeStep = 0.05;
                alfa = angle * Math.PI / 180;
                velocityX = initialSpeed * PSys.Cos(alfa);
                velocityY = initialSpeed * PSys.Sin(alfa);
                ballX = 100;
                ballY = 300;

                // With drawing locked, each frame reaches the screen only at Redraw, so the
                // cleared window is never shown on its own.
                Graph.LockDrawing();
                while (true)
                {
                    Graph.ClearWindow(Graph.clMoneyGreen);
                    Graph.SetBrushColor(Graph.clRed);
                    Graph.SetPenColor(Graph.clRed);
                    Graph.Rectangle(goodBarrierLeft, goodBarrierTop, goodBarrierRight, goodBarrierBottom);
                    goodBarrierLeft = 450;
                    goodBarrierTop = 400;
                    goodBarrierRight = 550;
                    goodBarrierBottom = 500;

                    Graph.SetBrushColor(Graph.clGreen);
                    Graph.SetPenColor(Graph.clGreen);
                    Graph.Rectangle(badBarrierLeft, badBarrierTop, badBarrierRight, badBarrierBottom);
                    badBarrierLeft = 680;
                    badBarrierTop = 100;
                    badBarrierRight = 900;
                    badBarrierBottom = 175;

                    Graph.SetPenColor(Graph.clRed);
                    Graph.SetBrushColor(Graph.clRed);

                    // Collisions are tested before the ball moves. On a bad-barrier hit the loop
                    // stops before the ball is moved or drawn again.
                    clash_good_barrier();
                    clash_bad_barrier();

                    if (ballHitBadBarrier) break;
                    clash_wall();
                    accel_one();

                    Graph.Redraw();
                    PSys.Sleep(50);
                    // Each frame removes 1% of the speed. The loop stops once both per-frame moves
                    // are under half a pixel, which with timeStep 0.05 means each |velocity| is
                    // below 10. A horizontal shot at 100 needs 100·0.99ⁿ < 10, which is n = 230
                    // frames, or about 11.5 s of sleeps.
                    velocityX *= 0.99;
                    velocityY *= 0.99;
                    if (Math.Abs(velocityX * timeStep) < 0.5 && Math.Abs(velocityY * timeStep) < 0.5) break;
                }
            }
        }

        /// <summary>
        /// Reflects a velocity component once the ball's centre is within 50 px of an edge of the
        /// 1000×700 window; the ball is drawn with a radius of 30.
        /// </summary>
        public static void clash_wall()
        {
            if (ballY > 650 || ballY < 50) velocityY = -velocityY;
            if (ballX > 950 || ballX < 50) velocityX = -velocityX;
        }

        public static void accel_one()
        {
            // Rounding discards fractional motion every frame, so a move under 0.5 px leaves the
            // ball in place. This is the same threshold RunGame uses to decide the ball has
            // stopped.
            ballX = PSys.Round(ballX + velocityX * timeStep);
            ballY = PSys.Round(ballY + velocityY * timeStep);
            Graph.Circle(ballX, ballY, 30);
        }

        /// <summary>
        /// Uses the barrier rectangle padded by 35 px above and below and 5 px at the sides to
        /// reverse y, and by 35 or 40 px at the sides and 5 px vertically to reverse x. Example
        /// with the edges 450/400/550/500: a ball at (500, 380) meets the second y clause (380 &gt;
        /// 365, x within 445..555), so velocityY flips. The x test needs y in 395..505, so
        /// velocityX keeps its sign.
        /// </summary>
        public static void clash_good_barrier()
        {
            if ((ballY < goodBarrierBottom + 35 && ballY > goodBarrierTop && ballX >= goodBarrierLeft - 5 && ballX <= goodBarrierRight + 5) ||
                (ballY > goodBarrierTop - 35 && ballY < goodBarrierBottom && ballX >= goodBarrierLeft - 5 && ballX <= goodBarrierRight + 5))
                velocityY = -velocityY;
            if ((ballX > goodBarrierLeft - 35 && ballX < goodBarrierRight &&
                (ballY >= goodBarrierTop - 5 && ballY <= goodBarrierBottom + 5)) || (ballX < goodBarrierRight + 40 && ballX > goodBarrierLeft &&
                (ballY >= goodBarrierTop - 5 && ballY <= goodBarrierBottom + 5)))
                velocityX = -velocityX;
        }

        /// <summary>
        /// Has the same padded-zone shape as the good-barrier test, with different margins. On
        /// contact it sets the loss flag and zeroes the velocity component instead of reflecting
        /// it.
        /// </summary>
        public static void clash_bad_barrier()
        {
            if ((ballY < badBarrierBottom + 40 && ballY > badBarrierTop && ballX >= badBarrierLeft - 5 && ballX <= badBarrierRight + 5) ||
                (ballY > badBarrierTop - 20 && ballY < badBarrierBottom && ballX >= badBarrierLeft - 5 && ballX <= badBarrierRight + 5))
            {
                ballHitBadBarrier = true;
                velocityY = 0;
            }
            if ((ballX > badBarrierLeft - 20 && ballX < badBarrierRight &&
                (ballY >= badBarrierTop - 5 && ballY <= badBarrierBottom + 5)) || (ballX < badBarrierRight + 40 && ballX > badBarrierLeft &&
                (ballY >= badBarrierTop - 5 && ballY <= badBarrierBottom + 5)))
            {
                ballHitBadBarrier = true;
                velocityX = 0;
            }
        }

        /// <summary>
        /// Shows the instructions in two parts, each left on screen for one second, and leaves a
        /// cleared window for the first prompt.
        /// </summary>
        public static void Nachal()
        {
            Graph.ClearWindow(Graph.clMoneyGreen);
            printtext(300, 200, "Чтобы выиграть вам надо");
            Graph.Redraw();
            PSys.Sleep(1000);
            Graph.ClearWindow(Graph.clMoneyGreen);
            printtext(300, 200, "попасть в зеленый квадрат!");
            Graph.Redraw();
            PSys.Sleep(1000);
            Graph.ClearWindow(Graph.clMoneyGreen);
        }

        /// <summary>
        /// The clear brush lets the background show behind the text. The brush is set back to solid
        /// afterwards so the rectangles and circle drawn later are filled.
        /// </summary>
        public static void printtext(int x, int y, string text)
        {
            Graph.SetFontColor(Graph.clBlack);
            Graph.SetBrushStyle(GraphABC.BrushStyleType.bsClear);
            Graph.SetBrushStyle(GraphABC.BrushStyleType.bsClear);
            Graph.TextOut(x, y, text);
            Graph.SetBrushStyle(GraphABC.BrushStyleType.bsSolid);
        }

        /// <summary>
        /// The flag makes the config entries and module initialization run only once, however many
        /// times this is called.
        /// </summary>
        public static void InitializeModules()
        {
            if (!modulesInitialized)
            {
                modulesInitialized = true;
                PSys.__CONFIG__.Add("locale", "ru");
                PSys.__CONFIG__.Add("full_locale", "ru-RU");
                __RedirectIOMode.__RedirectIOMode.__InitModule__();
                GraphABC.GraphABC.__InitModule__();
                PABCSystem.PABCSystem.__InitModule__();
                PABCExtensions.PABCExtensions.__InitModule__();
            }
        }

        /// <summary>
        /// Gives the answer a defined empty value before the first prompt reads into it.
        /// </summary>
        public static void ResetAnswer()
        {
            userAnswer = "";
        }
    }

    /// <summary>
    /// A marker with no members; it carries no data.
    /// </summary>
    public class GameMarkerAttribute : Attribute
    {
    }
}

public class ReferencedModulesAttribute : System.Attribute
{
    public string ModuleNames;
    public int count;

    /// <summary>
    /// Stores the count and the packed name string exactly as given, without parsing or checking
    /// them.
    /// </summary>
    public ReferencedModulesAttribute(int count, string names)
    {
        this.count = count;
        ModuleNames = names;
    }
}
