/*
 * Tests for the tasks that Act lines start on scene objects, in the form "Car run TaskName
 * name=value ...", with "Car stop" ending the running task. Each test gets a fresh "Level" run
 * from the Run base and reads results from the car's Rigidbody and RCCCarControllerV2, or from the
 * task itself. Task<T> returns the most recently started task of a type from Host.tasks, so a test
 * that stops and starts the same task checks the new one.
 */
using System.Linq;
using Car;
using Dotween;
using UnityEngine;
using Xunit;

public class TaskTests : Run
{
    public TaskTests() : base("Level") { }

    static T Task<T>() => Host.tasks.OfType<T>().Last();
    static Rigidbody Body => Find("Car").GetComponent<Rigidbody>();
    static RCCCarControllerV2 Controller => Find("Car").GetComponent<RCCCarControllerV2>();

    [Fact]
    public void AddTimeAddsOrDrainsFrameTimeUntilStopped()
    {
        Act("Car run AddTime time=5 isAdd=false", "frames 59");
        Assert.Equal(4, Task<AddTime>().time.value, 3);
        Act("Car stop", "Car run AddTime time=5", "frames 59");
        Assert.Equal(6, Task<AddTime>().time.value, 3);
        Assert.True(Task<AddTime>().isRunning);
    }

    [Fact]
    public void AutoStopCarTakesTheCarFromThePlayer()
    {
        Act("Car run AutoStopCar");
        // One act is enough: control is taken away, auto-brake is on, drag is 1 and the task has
        // already succeeded.
        Assert.Equal((false, true, 1f, true), (Controller.canControl, Controller.autoBreak, Body.drag, Task<AutoStopCar>().success));
    }

    [Fact]
    public void BoostCarPushesAlongTheCarsForwardUntilStopped()
    {
        Find("Car").transform.eulerAngles = new Vector3(0, 90, 0);
        // With the car turned 90 degrees, forward is +x; after the stop the velocity is expected
        // to stay at 29.5 along x only.
        Act("Car run BoostCar force=30", "frames 59", "Car stop", "frames 10");
        Assert.Equal("(29.5, 0, 0)", $"{Body.velocity}");
    }

    [Fact]
    public void BreakCarThrowsCopiesOfTheBodyUpward()
    {
        Act("Car run BreakCar bodyList=Cab,Bed expoEffect=Explosion", "frames 1");
        Assert.Equal(Find("Car").transform.position, Find("Explosion(Clone)").transform.position);
        Rigidbody piece = Find("Bed(Clone)").GetComponent<Rigidbody>();
        // Each thrown copy gets a BoxCollider, no sideways speed, a spin above 7 and an upward
        // speed between 19 and 29.
        Assert.True(piece.GetComponent<BoxCollider>() != null && piece.velocity.x == 0 && piece.angularVelocity.magnitude > 7);
        Assert.InRange(piece.velocity.y, 19, 29);
    }

    [Fact]
    public void CreatGoodsByListSpawnsOneItemPerDelayThenEnds()
    {
        Act("Car run CreatGoodsByList creatPoint=GoodsPoint goodslist=Box,Crate saveList= timsDelay=1");
        CreatGoodsByList task = Task<CreatGoodsByList>();
        // The first item appears at once; the second comes only after the one-unit delay, between
        // frame 50 and frame 65.
        Assert.Single(task.saveList.value);
        Act("frames 50");
        Assert.Single(task.saveList.value);
        Act("frames 15");
        Assert.Equal(new[] { "Box(Clone)", "Crate(Clone)" }, task.saveList.value.Select(g => g.name));
        Assert.Equal(Find("GoodsPoint").transform.position, task.saveList.value[1].transform.position);
        Assert.False(task.isRunning);
    }

    [Fact]
    public void FixRotationDrivesWithAirInputAndKeepsOnlyPitch()
    {
        Body.angularVelocity = new Vector3(0.5f, 2, 2);
        // In the air the task sets motor input to angleInputDir and maxspeed to oldSpeed, and gas
        // drains from 10 to 9 over 59 frames.
        Act("Car run FixRotation angleInputDir=-1 gas=10 maxSpeed=100 oldSpeed=80", "frames 59");
        Assert.Equal((-1f, 80f), (Controller.motorInput, Controller.maxspeed));
        Assert.Equal(9, Task<FixRotation>().gas.value, 3);
        // Yaw and roll spin are zeroed while the 0.5 pitch spin is kept.
        Assert.Equal(new Vector3(0.5f, 0, 0), Body.angularVelocity);
    }

    [Fact]
    public void FixRotationCapsTheBoostAlongWorldForwardAndDampsOpposedSpin()
    {
        Find("Car").transform.eulerAngles = new Vector3(0, 90, 0);
        Body.angularVelocity = new Vector3(-2, 0, 0);
        Act("Car run FixRotation boost=true boostSpeed=90 boostForce=60 useRotateEx=true angleInputDir=-1 maxSpeed=100", "frames 59");
        // Although the car faces +x, the boost pushes along world +z to about 30, maxspeed becomes
        // boostSpeed 90, and spin that matches the input direction stays at -2.
        Assert.Equal((0f, 90f, -2f), (Body.velocity.x, Controller.maxspeed, Body.angularVelocity.x));
        Assert.InRange(Body.velocity.z, 30, 31.01f);
        // With the input direction flipped to 1, the -2 pitch spin is damped to between -0.2 and 0
        // within 30 frames.
        Act("Car stop", "Car run FixRotation useRotateEx=true angleInputDir=1 maxSpeed=100", "frames 30");
        Assert.InRange(Body.angularVelocity.x, -0.2f, 0);
    }

    [Fact]
    public void ShakeMovesWithinStrengthAndReturnsToTheStart()
    {
        Vector3 start = Find("Sign").transform.position;
        Act("Sign run DoTweenShakePosition duration=1 strength=2 vibrato=10 loop=false", "frames 30");
        // Halfway through the one-second shake the sign is off its start but no farther than
        // strength 2; after the rest it is back exactly.
        Assert.InRange((Find("Sign").transform.position - start).magnitude, 0.0001f, 2);
        Act("frames 31");
        Assert.Equal(start, Find("Sign").transform.position);
        Assert.True(Task<DoTweenShakePosition>().success);
    }

    [Fact]
    public void GetCarWheelHitInfoEndsAtOnceWithSuccess()
    {
        Act("Car run GetCarWheelHitInfo");
        Assert.True(Task<GetCarWheelHitInfo>().success && !Task<GetCarWheelHitInfo>().isRunning);
    }
}
