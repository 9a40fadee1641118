/*
 * Draws a stamina meter: a green slider over a black background of the same size, with the
 * slider's width scaled to the share of maximum stamina given to Update.
 */
using System;
using SFML.Graphics;
using SFML.System;

class StaminaBar
{
	public RectangleShape background    ;
	public RectangleShape slider        ;

	public Int32 maxStamina     ;
	public Int32 currentStamina ;

	public StaminaBar(Vector2f position, Vector2f size, Int32 maxStamina) {
		this.maxStamina = maxStamina;
		currentStamina = maxStamina;

		background = new RectangleShape(size);
		background.Position = position;
		background.FillColor = Color.Black;

		
		slider = new RectangleShape(new Vector2f(size.X, size.Y));
		slider.Position = position;
		slider.FillColor = Color.Green;

	}


	public void Update(Int32 currentStamina) {
		// The float cast keeps the ratio from being truncated: 30 of 100 stamina on a 200-wide bar
		// gives 60.
		float newSize = ((float)currentStamina / maxStamina) * background.Size.X;
		slider.Size = new Vector2f(newSize, background.Size.Y);
	}

	public void Draw(RenderWindow window) {
		window.Draw(background);
		window.Draw(slider);
	}
}
