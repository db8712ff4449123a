/*
 * Moves the player's catcher left and right from keyboard, thumbstick or D-pad input and keeps it
 * inside its allowed area. ControlCatcher reads one player's states from an InputState and changes
 * Position.X directly. PowerCurve shapes stick deflection so that small tilts move slowly. Update
 * separately polls the keyboard and the first gamepad into the current and previous state fields,
 * then calls UpdatePosition.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace CowCatch
{      
    class cCatcher : cSprite
    {
        #region Updates all input
        KeyboardState lastKeyboardState;
        KeyboardState currentKeyboardState;
        GamePadState lastGamePadState;
        GamePadState currentGamePadState;

        public void Update(GameTime theGameTime)
        {
            // The current state is copied into the previous one before polling. After the call,
            // the pair holds this frame's state and the one before it.
            lastKeyboardState = currentKeyboardState;
            currentKeyboardState = Keyboard.GetState();

            lastGamePadState = currentGamePadState;
            currentGamePadState = GamePad.GetState(PlayerIndex.One);

            UpdatePosition(currentKeyboardState, currentGamePadState); 
        }
        #endregion

        public void Left()
        {
        }

        public void Right()
        {
        }

        // Controls catcher position on screen based on user input
        public void ControlCatcher(InputState input, int controllingPlayer)
        {
            float catcherSpeed = 35.0f;
            // The right limit is the area's right edge minus the catcher's width, so the catcher's
            // right side stays inside. For example, Right 1280 and a width of 200 give 1080.
            float rightSide = AllowedArea.Right - Size.X;
            float leftSide = AllowedArea.Left;
 
            // Keyboard input is applied on every call regardless of the stick, so a key and the
            // stick can both move the catcher in the same call. Holding both arrows moves 35 left
            // and then 35 right, which gives no net change away from the edges.
            if (input.CurrentKeyboardStates[controllingPlayer].IsKeyDown(Keys.Left) == true)
            {
                // Near the edge the step is cut short. With leftSide 0 and X at 20, 20 - 35 = -15
                // fails this test, so X is set to 0.
                if ((Position.X - catcherSpeed) >= leftSide)
                {
                    Position.X -= catcherSpeed;
                }
                else
                {
                    Position.X = leftSide;
                }
            }

            if (input.CurrentKeyboardStates[controllingPlayer].IsKeyDown(Keys.Right) == true)
            {
                if ((Position.X + catcherSpeed) <= rightSide )
                {
                    Position.X += catcherSpeed;
                }
                else
                {
                    Position.X = rightSide;
                }
            }

            // The thumbstick takes priority over the D-pad. The D-pad is read only when the
            // stick's X value is exactly 0.
            GamePadThumbSticks thumbSticks = input.CurrentGamePadStates[controllingPlayer].ThumbSticks;

            if (thumbSticks.Left.X < 0.0f)
            {
                // The edge is checked before moving, and a stick step that carries the catcher
                // past the limit stops it at the edge.
                if (Position.X <= leftSide)
                {
                    Position.X = leftSide;
                }
                else
                {
                    // Only a fully deflected stick reaches this branch. It moves by 35 per call,
                    // since the squared value of -1 is still -1. Partial tilt is squared, as on the
                    // right, so 0.5 gives 0.25 * 20 = 5.
                    if (input.CurrentGamePadStates[controllingPlayer].ThumbSticks.Left.X <= -1.0f)
                    {
                        Position.X += PowerCurve(input.CurrentGamePadStates[controllingPlayer].ThumbSticks.Left.X) * catcherSpeed;
                    }
                    else
                    {
                        Position.X += PowerCurve(input.CurrentGamePadStates[controllingPlayer].ThumbSticks.Left.X) * 20.0f;
                    }
                    Position.X = Math.Max(Position.X, leftSide);
                }
            }
            else if (input.CurrentGamePadStates[controllingPlayer].ThumbSticks.Left.X > 0.0f)
            {
                if (Position.X >= rightSide)
                {
                    Position.X = rightSide;
                }
                else
                {
                    // This mirrors the left side. A full tilt moves 35, and partial tilt is
                    // squared, so 0.5 gives 0.25 * 20 = 5.
                    if (input.CurrentGamePadStates[controllingPlayer].ThumbSticks.Left.X >= 1.0f)
                    {
                        // At 1.0 the raw value and PowerCurve both give 1, so this moves 35, the
                        // same as a full tilt to the left.
                        Position.X += input.CurrentGamePadStates[controllingPlayer].ThumbSticks.Left.X * catcherSpeed;
                    }
                    else
                    {
                        Position.X += PowerCurve(input.CurrentGamePadStates[controllingPlayer].ThumbSticks.Left.X) * 20.0f;
                    }
                    Position.X = Math.Min(Position.X, rightSide);
                }
            }
            else
            {
                // D-pad steps mirror the keyboard: 35 per call, clamped to leftSide and rightSide.
                // Pressing both directions cancels out.
                GamePadDPad dpad = input.CurrentGamePadStates[controllingPlayer].DPad;

                if (dpad.Left == ButtonState.Pressed)
                {
                    if ((Position.X - catcherSpeed) >= leftSide)
                    {
                        Position.X -= catcherSpeed;
                    }
                    else
                    {
                        Position.X = leftSide;
                    }
                }

                if (input.CurrentGamePadStates[controllingPlayer].DPad.Right == ButtonState.Pressed)
                {
                    if ((Position.X + catcherSpeed) <= rightSide)
                    {
                        Position.X += catcherSpeed;
                    }
                    else
                    {
                        Position.X = rightSide;
                    }
                }
            }
        }

        /// <summary>
        /// Squares the magnitude and restores the sign, so -0.5 gives -0.25 and 0 gives 0. Inputs
        /// from -1 to 1 stay in that range.
        /// </summary>
        private float PowerCurve(float value)
        {
            float PowerCurveValue = 2;

            return (float)Math.Pow(Math.Abs(value), PowerCurveValue) * Math.Sign(value);
        }

        #region A method which figures out where the Catcher will go
        public void UpdatePosition(KeyboardState KStateIn, GamePadState GStateIn)
        {
        }
        #endregion
        
    }
}
