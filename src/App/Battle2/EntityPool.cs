namespace App.Battle2
{
    using System.Collections.Generic;

    /// <summary>
    /// Square-cell grid over the battlefield that keeps each entity in the cell of its position, so
    /// a search near a point only walks the entities of that cell and the eight around it. The grid
    /// spans minX..maxX by minY..maxY; positions outside fall into the border cells. A cell size
    /// that is not positive makes the whole field one cell.
    /// </summary>
    public sealed class EntityPool<T> where T : Unit
    {
        private readonly Measure minX;
        private readonly Measure minY;
        private readonly Measure cellSize;
        private readonly int columns;
        private readonly int rows;
        private readonly Dictionary<int, List<T>> cells = new Dictionary<int, List<T>>();

        public EntityPool(Measure minX, Measure minY, Measure maxX, Measure maxY, Measure cellSize)
        {
            this.minX = minX;
            this.minY = minY;
            this.cellSize = cellSize;
            this.columns = cellSize > Measure.Zero ? MathUtil.FloorToInt((maxX - minX) / cellSize) + 1 : 1;
            this.rows = cellSize > Measure.Zero ? MathUtil.FloorToInt((maxY - minY) / cellSize) + 1 : 1;
            if (this.columns < 1)
            {
                this.columns = 1;
            }
            if (this.rows < 1)
            {
                this.rows = 1;
            }
        }

        public void Add(T entity)
        {
            int column, row;
            CellOf(entity.Position, out column, out row);
            entity.InGridData = new EntityPool<Unit>.MK(column, row);
            CellList(column, row).Add(entity);
        }

        /// <summary>An entity that was never added, or was removed already, is ignored.</summary>
        public void Remove(T entity)
        {
            if (entity.InGridData == null)
            {
                return;
            }
            CellList(entity.InGridData.Column, entity.InGridData.Row).Remove(entity);
            entity.InGridData = null;
        }

        /// <summary>Moves the entity into the cell of its current position.</summary>
        public void Update(T entity)
        {
            if (entity.InGridData == null)
            {
                return;
            }
            int column, row;
            CellOf(entity.Position, out column, out row);
            if (column != entity.InGridData.Column || row != entity.InGridData.Row)
            {
                CellList(entity.InGridData.Column, entity.InGridData.Row).Remove(entity);
                entity.InGridData.Column = column;
                entity.InGridData.Row = row;
                CellList(column, row).Add(entity);
            }
        }

        public void C(T entity)
        {
            Update(entity);
        }

        /// <summary>The entities in the cell of position and in the eight cells around it.</summary>
        public IEnumerable<T> C(Position3 position)
        {
            int column, row;
            CellOf(position, out column, out row);
            var found = new List<T>();
            for (int c = column - 1; c <= column + 1; ++c)
            {
                for (int r = row - 1; r <= row + 1; ++r)
                {
                    List<T> list;
                    if (c >= 0 && c < columns && r >= 0 && r < rows && cells.TryGetValue(c * rows + r, out list))
                    {
                        found.AddRange(list);
                    }
                }
            }
            return found;
        }

        private void CellOf(Position3 position, out int column, out int row)
        {
            if (cellSize > Measure.Zero)
            {
                column = System.Math.Clamp(MathUtil.FloorToInt((position.X - minX) / cellSize), 0, columns - 1);
                row = System.Math.Clamp(MathUtil.FloorToInt((position.Y - minY) / cellSize), 0, rows - 1);
            }
            else
            {
                column = 0;
                row = 0;
            }
        }

        private List<T> CellList(int column, int row)
        {
            List<T> list;
            int key = column * rows + row;
            if (!cells.TryGetValue(key, out list))
            {
                list = new List<T>();
                cells.Add(key, list);
            }
            return list;
        }

        /// <summary>The cell an entity is kept in.</summary>
        public sealed class MK
        {
            public int Column;
            public int Row;

            public MK(int column, int row)
            {
                this.Column = column;
                this.Row = row;
            }
        }
    }
}
