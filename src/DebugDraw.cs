using SFML.Graphics;
using SFML.System;

namespace PELVENOR
{
    /// Diese Klasse stellt eine Möglichkeit zum Debuggen und Zeichnen von Linien, Rechtecken und Rechteckumrissen bereit.
    static class DebugDraw
    {
        /// Die aktuelle RenderWindow-Instanz.
        public static RenderWindow ActiveWindow { get; set; }

        /// Zeichnet eine Linie zwischen zwei Punkten.
        /// StartPunkt der Linie.
        /// EndPunkt der Linie.
        /// Farbe der Linie.
        public static void DrawLine(Vector2f startPoint, Vector2f endPoint, Color color)
        {
            // A single line segment with both ends in the same color.
            Vertex[] vertices = new Vertex[2]
            {
                new Vertex(startPoint, color),
                new Vertex(endPoint, color)
            };

            ActiveWindow.Draw(vertices, 0, 2, PrimitiveType.Lines);
        }

        /// Zeichnet ein Rechteck mit Umriss an einer bestimmten Position.
        /// Position des Rechtecks.
        /// Breite des Rechtecks.
        /// Höhe des Rechtecks.
        /// Farbe des Umriss.
        public static void DrawRectOutline(Vector2f position, int width, int height, Color color)
        {
            Vector2f bottomLeft = new Vector2f(position.X, position.Y + height);
            Vector2f topLeft = new Vector2f(position.X, position.Y);
            Vector2f topRight = new Vector2f(position.X + width, position.Y);
            Vector2f bottomRight = new Vector2f(position.X + width, position.Y + height);

            Vertex[] vertices = new Vertex[2]
            {
                new Vertex(bottomLeft, color),
                new Vertex(topLeft, color)
            };

            // Four separate two-vertex draws; the order does not change the result.
            ActiveWindow.Draw(vertices, 0, 2, PrimitiveType.Lines);

            vertices = new Vertex[2]
            {
                new Vertex(topLeft, color),
                new Vertex(topRight, color)
            };

            ActiveWindow.Draw(vertices, 0, 2, PrimitiveType.Lines);

            vertices = new Vertex[2]
            {
                new Vertex(topRight, color),
                new Vertex(bottomRight, color)
            };

            ActiveWindow.Draw(vertices, 0, 2, PrimitiveType.Lines);

            vertices = new Vertex[2]
            {
                new Vertex(bottomRight, color),
                new Vertex(bottomLeft, color)
            };

            ActiveWindow.Draw(vertices, 0, 2, PrimitiveType.Lines);
        }

        /// Zeichnet einen Umriss um ein Rechteck an einer bestimmten Position.
        /// Position des Rechtecks.
        /// Farbe des Umriss.
        public static void DrawRectOutline(FloatRect rect, Color color)
        {

            // Uses the float bounds directly, so collision boxes are outlined without rounding.
            Vector2f position = new Vector2f(rect.Left, rect.Top);
            float width = rect.Width;
            float height = rect.Height;

            Vector2f bottomLeft = new Vector2f(position.X, position.Y + height);
            Vector2f topLeft = new Vector2f(position.X, position.Y);
            Vector2f topRight = new Vector2f(position.X + width, position.Y);
            Vector2f bottomRight = new Vector2f(position.X + width, position.Y + height);

            Vertex[] vertices = new Vertex[2]
            {
                new Vertex(bottomLeft, color),
                new Vertex(topLeft, color)
            };

            ActiveWindow.Draw(vertices, 0, 2, PrimitiveType.Lines);

            vertices = new Vertex[2]
            {
                new Vertex(topLeft, color),
                new Vertex(topRight, color)
            };

            ActiveWindow.Draw(vertices, 0, 2, PrimitiveType.Lines);

            vertices = new Vertex[2]
            {
                new Vertex(topRight, color),
                new Vertex(bottomRight, color)
            };

            ActiveWindow.Draw(vertices, 0, 2, PrimitiveType.Lines);

            vertices = new Vertex[2]
            {
                new Vertex(bottomRight, color),
                new Vertex(bottomLeft, color)
            };

            ActiveWindow.Draw(vertices, 0, 2, PrimitiveType.Lines);
        }

        /// Zeichnet ein Rechteck an einer bestimmten Position.
        /// Position des Rechtecks.
        /// Breite des Rechtecks.
        /// Höhe des Rechtecks.
        /// Farbe des Rechtecks.
        /// Informationen über die Farbe bzw.Sichtbarkeit.
        public static void DrawRectangle(Vector2f position, float width, float height, Color color, byte alpha)
        {

            // A new shape is built on every call; the alpha argument overrides the alpha of color.
            RectangleShape rect = new RectangleShape(new Vector2f(width, height));
            rect.Position = position;
            rect.FillColor = new Color(color.R, color.G, color.B, alpha);
            ActiveWindow.Draw(rect);
        }

        /// Zeichnet ein Rechteck an einer bestimmten Position.
        /// Position des Rechtecks.
        /// Farbe des Rechtecks.
        public static void DrawRectangle(IntRect rect, Color color)
        {

            // Integer bounds are converted to float; the color alpha is used unchanged.
            RectangleShape shape = new RectangleShape(new Vector2f(rect.Width, rect.Height));
            shape.Position = new Vector2f(rect.Left, rect.Top);
            shape.FillColor = color;
            ActiveWindow.Draw(shape);
        }
    }
}
