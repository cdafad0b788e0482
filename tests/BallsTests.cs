/*
 * xUnit tests that drive the balls program through its static fields. The constructor resets both
 * barriers to fixed boxes and clears ballHitBadBarrier before each test. One test runs the whole
 * program on scripted standard input; the others set the ball's position and velocity by hand and
 * check what one collision or movement step does to them.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;
using B = balls.balls;

// One class: the tests share balls' static fields, so they must not run in parallel.
public class BallsTests
{
    public BallsTests()
    {
        B.goodBarrierLeft = 450; B.goodBarrierTop = 400; B.goodBarrierRight = 550; B.goodBarrierBottom = 500;
        B.badBarrierLeft = 680; B.badBarrierTop = 100; B.badBarrierRight = 900; B.badBarrierBottom = 175;
        B.ballHitBadBarrier = false;
    }

    [Fact]
    public async Task MainAsksAgainAfterAMissPlaysTwoRoundsAndStopsAtN()
    {
        // The script ends with "left\n", which the last assertion expects to stay unread, so the
        // program must read nothing after the final N answer.
        var input = new StringReader("abc\n90\n15\n-15\n200\nmaybe\nY\n-15\n200\nN\nleft\n");
        Console.SetIn(input);
        var main = Task.Run(() => e.Program.Main());
        // WhenAny returns the delay task if Main runs longer than 60 seconds, so Assert.Same fails
        // instead of the test hanging.
        Assert.Same(main, await Task.WhenAny(main, Task.Delay(60000)));
        Assert.Equal(-15, B.angle);
        Assert.Equal(200, B.initialSpeed);
        Assert.True(B.ballHitBadBarrier);
        Assert.Equal("N", B.userAnswer);
        Assert.Equal("left\n", input.ReadToEnd());
    }

    [Fact]
    public void WallsTurnTheBallBack()
    {
        // At (960, 40) the test expects both velocity components to flip; at (500, 300), away from
        // every wall, it expects no change.
        B.ballX = 960; B.ballY = 40; B.velocityX = 5; B.velocityY = -3;
        B.clash_wall();
        Assert.Equal(-5, B.velocityX);
        Assert.Equal(3, B.velocityY);
        B.ballX = 500; B.ballY = 300;
        B.clash_wall();
        Assert.Equal(-5, B.velocityX);
        Assert.Equal(3, B.velocityY);
    }

    [Fact]
    public void RedBlockTurnsTheBallBackOnTheSideItMeets()
    {
        // At (500, 380) the ball is above the red block's top (400) within its x range, so only
        // velocityY should flip. At (430, 450) it is left of the block's left edge (450), so only
        // velocityX should flip. At (200, 200) nothing changes.
        B.ballX = 500; B.ballY = 380; B.velocityX = 5; B.velocityY = 3;
        B.clash_good_barrier();
        Assert.Equal(5, B.velocityX);
        Assert.Equal(-3, B.velocityY);
        B.ballX = 430; B.ballY = 450;
        B.clash_good_barrier();
        Assert.Equal(-5, B.velocityX);
        Assert.Equal(-3, B.velocityY);
        B.ballX = 200; B.ballY = 200;
        B.clash_good_barrier();
        Assert.Equal(-5, B.velocityX);
        Assert.Equal(-3, B.velocityY);
    }

    [Fact]
    public void GreenBlockEndsTheRoundFromBelowAndFromTheSide()
    {
        // (500, 300) is clear of the green block. At (800, 200) the ball is below its bottom
        // (175), which ends the round and zeroes velocityY. At (670, 140) it is left of its left
        // edge (680), which zeroes velocityX and keeps velocityY.
        B.ballX = 500; B.ballY = 300; B.velocityX = 5; B.velocityY = -3;
        B.clash_bad_barrier();
        Assert.False(B.ballHitBadBarrier);
        B.ballX = 800; B.ballY = 200;
        B.clash_bad_barrier();
        Assert.True(B.ballHitBadBarrier);
        Assert.Equal(0, B.velocityY);
        B.ballHitBadBarrier = false; B.ballX = 670; B.ballY = 140; B.velocityY = -3;
        B.clash_bad_barrier();
        Assert.True(B.ballHitBadBarrier);
        Assert.Equal(0, B.velocityX);
        Assert.Equal(-3, B.velocityY);
    }

    [Fact]
    public void BallMovesOneTimeStepToTheNearestPixel()
    {
        // The expected step is x = 100 + 193 × 0.05 = 109.65, rounded to 110, and y = 300 − 52 ×
        // 0.05 = 297.4, rounded to 297.
        B.ballX = 100; B.ballY = 300; B.velocityX = 193; B.velocityY = -52; B.timeStep = 0.05;
        B.accel_one();
        Assert.Equal(110, B.ballX);
        Assert.Equal(297, B.ballY);
    }
}
