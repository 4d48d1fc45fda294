/*
 * Holds the game world as a row-major grid of objects plus a separate list of moving energy
 * pieces. Width and Height grow or shrink the grid in place, removing the objects in dropped
 * cells. Adding and removing update the grid cells, the objects collection and the objects'
 * indices, and raise ObjectAdded or ObjectRemoved. Update ticks the grid cells, the base world and
 * its objects, then drops finished energies. Draw paints cells and then energies, while DrawGrid
 * caches the grid dots in a render target that is rebuilt after resizes.
 */
using Light.Logic;
using Light.Logic.Abstract;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

using VelraRio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Light.LightEngine.Shell
{
    public class World : Light.LightEngine.Logic.CoreWorld
    {
        int width;
        int height;
        /// <summary>
        /// grid[i][j] is row i, column j; height is grid.Count and width is each row's length, with
        /// null marking an empty cell.
        /// </summary>
        public List<List<WorldObject>> grid = new List<List<WorldObject>>();
        /// <summary>
        /// Flat list of added objects that the typed queries filter.
        /// </summary>
        ObservableCollection<WorldObject> objects = new ObservableCollection<WorldObject>();
        RenderTarget2D gridRender;

        /// <summary>
        /// Matches the exact runtime type, so subclasses of T are left out.
        /// </summary>
        public IEnumerable<T> Targets<T>() where T : class
        {
            return objects.Where(x => x.GetType() == typeof(T)).Cast<T>();
        }

        public IEnumerable<LightHouse> Lighthouses
        {
            get
            {
                return Targets<LightHouse>();
            }
        }

        public IEnumerable<LightBulb> LightBulbs
        {
            get
            {
                return Targets<LightBulb>();
            }
        }

        public IEnumerable<Tower> Towers
        {
            get
            {
                return Targets<Tower>();
            }
        }

        public IEnumerable<Transformer> Transformers
        {
            get
            {
                return Targets<Transformer>();
            }
        }

        public IEnumerable<Buoy> Buoys
        {
            get
            {
                return Targets<Buoy>();
            }
        }

        public IEnumerable<WindFarm> WindFarms
        {
            get
            {
                return Targets<WindFarm>();
            }
        }

        public List<EnergyPiece> Energies { get; private set; } = new List<EnergyPiece>();

        /// <summary>
        /// Widening appends null cells to every row. Narrowing walks each row from the last column
        /// down to the new width, removing the object there before dropping the cell; e.g. going
        /// from 5 to 3 clears columns 4 then 3. Both mark the cached grid image stale.
        /// </summary>
        public int Width
        {
            get
            {
                return width;
            }
            set
            {
                if (width == value)
                    return;

                if (width < value)
                    for (int i = 0; i < height; i++)
                        for (int j = width; j < value; j++)
                            grid[i].Add(null);
                else if (width > value)
                    for (int i = 0; i < height; i++)
                        for (int j = width - 1; j >= value; j--)
                        {
                            this.RemoveObject(new Light.Logic.Index() { i = i, j = j });
                            grid[i].RemoveAt(j);
                        }

                width = value;

                NeedRenderTargetRedraw = true;
            }
        }

        /// <summary>
        /// Growing appends rows of width null cells. Shrinking removes every object in each dropped
        /// row, last row first, before removing the row itself.
        /// </summary>
        public int Height
        {
            get
            {
                return height;
            }
            set
            {
                if (height == value)
                    return;

                if (height < value)
                    for (int i = height; i < value; i++)
                    {
                        grid.Add(new List<WorldObject>());
                        for (int j = 0; j < width; j++)
                            grid[i].Add(null);
                    }
                else if (height > value)
                    for (int i = height - 1; i >= value; i--)
                    {
                        for (int j = width - 1; j >= 0; j--)
                            this.RemoveObject(new Light.Logic.Index() { i = i, j = j });
                        grid.RemoveAt(i);
                    }

                height = value;

                NeedRenderTargetRedraw = true;
            }
        }

        private bool NeedRenderTargetRedraw { get; set; } = true;

        /// <summary>
        /// Energies live only in Energies, not in the grid, so removal touches that list and the
        /// piece itself.
        /// </summary>
        public void RemoveEnergy(EnergyPiece energy)
        {
            Energies.Remove(energy);

            energy.RemoveFromWorld();

            ObjectRemoved?.Invoke(energy);
        }

        /// <summary>
        /// The index holds row i and column j, while GetObject takes the column first.
        /// </summary>
        public void RemoveObject(Light.Logic.Index index)
        {
            RemoveObject(GetObject(index.j, index.i));
        }

        /// <summary>
        /// Swaps the contents of the two cells, so moving onto an occupied cell exchanges the
        /// objects and moving to an empty one leaves the old cell null. Nothing happens if either
        /// index is off the grid. Each moved object gets its new Index.
        /// </summary>
        public void MoveObject(Light.Logic.Index index, Light.Logic.Index new_index)
        {
            if (!IsInGrid(new_index.j, new_index.i) || !IsInGrid(index.j, index.i))
                return;

            var buffer_object = grid[index.i][index.j];
            grid[index.i][index.j] = grid[new_index.i][new_index.j];
            grid[new_index.i][new_index.j] = buffer_object;
            if (grid[index.i][index.j] != null)
                grid[index.i][index.j].Index = index;
            if (grid[new_index.i][new_index.j] != null)
                grid[new_index.i][new_index.j].Index = new_index;
        }

        /// <summary>
        /// The cell is assigned directly; CreateObject checks that it is empty before calling this.
        /// </summary>
        public WorldObject AddObject(WorldObject obj)
        {
            grid[obj.Index.i][obj.Index.j] = obj;
            if (obj != null)
            {
                obj.AddInWorld(this); 
                objects.Add(obj);
                ObjectAdded?.Invoke(obj);
            }
            return obj;
        }

        public void AddEnergy(EnergyPiece energy)
        {
            Energies.Add(energy);
            energy.AddInWorld(this);

            ObjectAdded?.Invoke(energy);
        }

        public WorldObject CreateObject(Type type, Light.Logic.Index index)
        {
            return CreateObject(type, index.i, index.j);
        }

        /// <summary>
        /// Returns null when the cell is off the grid or taken. Otherwise it builds the type
        /// through its parameterless constructor, so the type must derive from WorldObject.
        /// </summary>
        public WorldObject CreateObject(Type type, int i, int j)
        {
            if (!IsInGrid(j, i) || grid[i][j] != null)
                return null;

            var obj = (WorldObject)Activator.CreateInstance(type);
            obj.i = i;
            obj.j = j;
            this.AddObject(obj);

            return obj;
        }

        /// <summary>
        /// Takes column j first, then row i; each row's own count is checked.
        /// </summary>
        public bool IsInGrid(int j, int i)
        {
            return i >= 0 && j >= 0 && i < grid.Count && j < grid[i].Count;
        }

        public WorldObject GetObject(Light.Logic.Index index)
        {
            return this.GetObject(index.j, index.i);
        }

        public WorldObject GetObject(int j, int i)
        {
            if (!IsInGrid(j, i))
                return null;

            return grid[i][j];
        }

        /// <summary>
        /// Removing one member of a linked pair also handles its partner: an accumulator takes its
        /// doors with it, a door detaches from its accumulator, and a portal and its exit take each
        /// other out. ObjectRemoved fires only for the target.
        /// </summary>
        public void RemoveObject(WorldObject targetObject)
        {
            if (targetObject == null)
                return;

            objects.Remove(targetObject);

            // Uses the object's own i and j, so its stored position must match its cell.
            grid[targetObject.i][targetObject.j] = null;
            if (targetObject is Accumulator)
            {
                foreach (var door in ((Accumulator)targetObject).Doors)
                    objects.Remove(door);

                ((Accumulator)targetObject).RemoveAllDoors();
            }
            else if (targetObject is Door)
            {
                ((Door)targetObject).Accumulator.RemoveDoor((Door)targetObject);
            }
            else if (targetObject is Portal)
            {
                ((Portal)targetObject).Exit.RemoveFromWorld();
                objects.Remove(((Portal)targetObject).Exit);
            }
            else if (targetObject is PortalExit)
            {
                ((PortalExit)targetObject).Entrance.RemoveFromWorld();
                objects.Remove(((PortalExit)targetObject).Entrance);
            }

            targetObject.RemoveFromWorld();

            ObjectRemoved?.Invoke(targetObject);

            targetObject = null;
        }

        /// <summary>
        /// Empties objects and energies but keeps the grid's size, setting every cell to null.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            objects.Clear();

            Energies.Clear();

            foreach (var sublist in grid)
                for (int i = 0; i < sublist.Count; i++)
                    sublist[i] = null;

            ObjectsListCleared?.Invoke();
        }

        /// <summary>
        /// Frees the cached grid render target; DrawGrid also calls this before building a new one.
        /// </summary>
        public void Dispose()
        {
            if (gridRender != null)
            {
                if (!gridRender.IsDisposed)
                    gridRender.Dispose();
                gridRender = null;
            }
        }

        /// <summary>
        /// Runs in this order: grid cells, then the base world's update, then everything
        /// GetAllObjects yields, then removal of finished energies.
        /// </summary>
        public override void Update()
        {
            for (int i = 0; i < grid.Count; i++)
            {
                var sublist = grid[i];
                for (int j = 0; j < sublist.Count; j++)
                {
                    var obj = sublist[j];
                    if (obj != null)
                        obj.Update();
                }
            }

            base.Update();

            foreach (var obj in GetAllObjects())
                obj.Update();

            CheckEnergyForRemove(LightBulbs);
            CheckEnergyForRemove(Transformers);
            CheckEnergyForRemove(WindFarms);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < grid.Count; i++)
            {
                var sublist = grid[i];
                for (int j = 0; j < sublist.Count; j++)
                {
                    var obj = sublist[j];
                    if (obj != null)
                        obj.Draw(spriteBatch);
                }
            }

            DrawEnergies(spriteBatch);
        }

        /// <summary>
        /// Steps i back after each removal so the entry shifted into slot i is not skipped.
        /// </summary>
        private void CheckEnergyForRemove(IEnumerable<Light.Logic.Abstract.Illuminant> illuminants)
        {
            for (int i = 0; i < Energies.Count; i++)
                if (Energies[i].FinallyRemove)
                {
                    RemoveObject(Energies[i]);
                    Energies.RemoveAt(i);
                    i--;
                }
        }

        private void DrawEnergies(SpriteBatch spriteBatch)
        {
            foreach (var energy in Energies)
                energy.Draw(spriteBatch);
            // Also draws temporary sources that are not already among the energies, so none is
            // drawn twice.
            foreach (var source in tempSources.Where(x => !Energies.Contains(x)))
                EnergyPiece.DrawSources(spriteBatch, source.segments, null);
        }

        /// <summary>
        /// Must be called inside an open SpriteBatch Begin: on a rebuild it ends the batch, draws
        /// into the render target, then restores the back buffer and begins again.
        /// </summary>
        private void DrawGrid(SpriteBatch spriteBatch)
        {
            if (NeedRenderTargetRedraw || gridRender == null)
            {
                NeedRenderTargetRedraw = false;

                Dispose();

                // The size comes from the grid's far corner positions. The target is made twice as
                // large and its content is shifted right by half its width, so positions left of
                // the origin still fit; the final draw shifts it back.
                float height = WorldObject.GetPosition(new Light.Logic.Index { i = grid.Count, j = grid[0].Count }).Y;
                float width = WorldObject.GetPosition(new Light.Logic.Index { i = 0, j = grid[0].Count }).X;
                gridRender = new RenderTarget2D(Graphics.GraphicsDevice, (int)(width * 2), (int)(height * 2));

                spriteBatch.End();

                spriteBatch.GraphicsDevice.SetRenderTarget(gridRender);
                spriteBatch.GraphicsDevice.Clear(Constants.BackgroundColor);
                spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

                // Uses <= so a dot lands on every grid corner, one more than the cells in each
                // direction; each dot is a short diagonal stroke 3 wide.
                for (int i = 0; i <= grid.Count; i++)
                    for (int j = 0; j <= grid[0].Count; j++)
                        Primitives2D.DrawLine(
                                spriteBatch,
                                new Vector2(gridRender.Bounds.Width / 2, 0) + WorldObject.GetPosition(new Light.Logic.Index { i = i, j = j }),
                                new Vector2(gridRender.Bounds.Width / 2, 0) + WorldObject.GetPosition(new Light.Logic.Index { i = i, j = j }) + new Vector2(2, 2),
                                Color.White * 0.5f,
                                3);

                spriteBatch.End();

                spriteBatch.GraphicsDevice.SetRenderTarget(null);
                spriteBatch.GraphicsDevice.Clear(Constants.BackgroundColor);
                spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
            }

            spriteBatch.Draw(gridRender, -new Vector2(gridRender.Bounds.Width / 2, 0), Color.White);
        }

        /// <summary>
        /// Initialised with empty handlers so they can be raised with no subscribers.
        /// </summary>
        public event ObjectAddedRemovedHandler ObjectAdded = (a) => { };
        public event ObjectAddedRemovedHandler ObjectRemoved = (a) => { };
        public event ObjectsListClearedHandler ObjectsListCleared = () => { };
        public delegate void ObjectAddedRemovedHandler(IWorldObject obj);
        public delegate void ObjectsListClearedHandler();
    }
}
