namespace PELVENOR
{
    /// <summary>
    /// Klasse, die den Insertion-Sort-Algorithmus implementiert.
    /// </summary>
    class InsertionSort
    {
        /// <summary>
        /// Referenz auf die Liste der Spiel-Objekte.
        /// </summary>
        public List<GameObject> GameObjectsList = new List<GameObject>();

        /// <summary>
        /// Konstruktor der Klasse InsertionSort
        /// </summary>
        /// <param name="GameObjectsList">Liste der Spiel-Objekte, die sortiert werden soll</param>
        internal InsertionSort(List<GameObject> GameObjectsList)
        {
            this.GameObjectsList = GameObjectsList;
        }

        /// <summary>
        /// Methode, die die Liste der Spiel-Objekte sortiert.
        /// </summary>
        public void Sort()
        {
            // Orders objects by ascending Y so that those lower on screen are drawn later and
            // appear in front.
            for (int i = 1; i < GameObjectsList.Count; i++)
            {
                GameObject key = GameObjectsList[i];

                int j = i - 1;
                // Strict ">" keeps objects with equal Y in their existing order, which prevents
                // flicker between them.
                while (j >= 0 && GameObjectsList[j].Position.Y > key.Position.Y)
                {
                    GameObjectsList[j + 1] = GameObjectsList[j];
                    j--;
                }

                // The list is sorted in place; the owner shares the same list instance.
                GameObjectsList[j + 1] = key;
            }
        }

    }
}
