// Stand-in for the Entitas ECS framework: matchers (which components an entity must have).
using System.Collections.Generic;
using System.Linq;

namespace Entitas {

    public interface IMatcher<TEntity> where TEntity : class, IEntity {
        /// <summary>Every index the matcher looks at (all-of, any-of and none-of).</summary>
        int[] indices { get; }
        bool Matches(TEntity entity);
    }

    public interface INoneOfMatcher<TEntity> : IMatcher<TEntity> where TEntity : class, IEntity {
    }

    public interface IAnyOfMatcher<TEntity> : INoneOfMatcher<TEntity> where TEntity : class, IEntity {
        INoneOfMatcher<TEntity> NoneOf(params int[] indices);
        INoneOfMatcher<TEntity> NoneOf(params IMatcher<TEntity>[] matchers);
    }

    public interface IAllOfMatcher<TEntity> : IAnyOfMatcher<TEntity> where TEntity : class, IEntity {
        IAnyOfMatcher<TEntity> AnyOf(params int[] indices);
        IAnyOfMatcher<TEntity> AnyOf(params IMatcher<TEntity>[] matchers);
    }

    /// <summary>
    /// Matchers with the same index sets are equal, so that a context keeps one group for them.
    /// AnyOf/NoneOf on a matcher change that matcher and return it.
    /// </summary>
    public class Matcher<TEntity> : IAllOfMatcher<TEntity> where TEntity : class, IEntity {
        static readonly int[] none = new int[0];

        int[] _allOf = none;
        int[] _anyOf = none;
        int[] _noneOf = none;
        int[] _indices;

        public string[] componentNames { get; set; }

        Matcher() {
        }

        public int[] indices {
            get { return _indices ?? (_indices = distinct(_allOf.Concat(_anyOf).Concat(_noneOf))); }
        }

        public static IAllOfMatcher<TEntity> AllOf(params int[] indices) {
            return new Matcher<TEntity> { _allOf = distinct(indices) };
        }

        public static IAllOfMatcher<TEntity> AllOf(params IMatcher<TEntity>[] matchers) {
            return new Matcher<TEntity> { _allOf = merge(matchers), componentNames = namesOf(matchers) };
        }

        public static IAnyOfMatcher<TEntity> AnyOf(params int[] indices) {
            return new Matcher<TEntity> { _anyOf = distinct(indices) };
        }

        public static IAnyOfMatcher<TEntity> AnyOf(params IMatcher<TEntity>[] matchers) {
            return new Matcher<TEntity> { _anyOf = merge(matchers), componentNames = namesOf(matchers) };
        }

        IAnyOfMatcher<TEntity> IAllOfMatcher<TEntity>.AnyOf(params int[] indices) {
            _anyOf = distinct(indices);
            _indices = null;
            return this;
        }

        IAnyOfMatcher<TEntity> IAllOfMatcher<TEntity>.AnyOf(params IMatcher<TEntity>[] matchers) {
            componentNames = componentNames ?? namesOf(matchers);
            return ((IAllOfMatcher<TEntity>)this).AnyOf(merge(matchers));
        }

        public INoneOfMatcher<TEntity> NoneOf(params int[] indices) {
            _noneOf = distinct(indices);
            _indices = null;
            return this;
        }

        public INoneOfMatcher<TEntity> NoneOf(params IMatcher<TEntity>[] matchers) {
            componentNames = componentNames ?? namesOf(matchers);
            return NoneOf(merge(matchers));
        }

        public bool Matches(TEntity entity) {
            foreach (var i in _allOf) {
                if (!entity.HasComponent(i)) {
                    return false;
                }
            }
            if (_anyOf.Length > 0 && !_anyOf.Any(entity.HasComponent)) {
                return false;
            }
            return !_noneOf.Any(entity.HasComponent);
        }

        public override bool Equals(object obj) {
            var other = obj as Matcher<TEntity>;
            return other != null && _allOf.SequenceEqual(other._allOf) && _anyOf.SequenceEqual(other._anyOf) && _noneOf.SequenceEqual(other._noneOf);
        }

        public override int GetHashCode() {
            // The hash is computed again on each call, while Entitas caches it until AnyOf or
            // NoneOf change the matcher.
            int hash = 17;
            foreach (var i in _allOf) hash = hash * 31 + i;
            hash = hash * 31 + 1000;
            foreach (var i in _anyOf) hash = hash * 31 + i;
            hash = hash * 31 + 2000;
            foreach (var i in _noneOf) hash = hash * 31 + i;
            return hash;
        }

        public override string ToString() {
            var parts = new List<string>();
            if (_allOf.Length > 0) parts.Add("AllOf(" + names(_allOf) + ")");
            if (_anyOf.Length > 0) parts.Add("AnyOf(" + names(_anyOf) + ")");
            if (_noneOf.Length > 0) parts.Add("NoneOf(" + names(_noneOf) + ")");
            return string.Join(".", parts);
        }

        string names(int[] indices) {
            return string.Join(", ", indices.Select(i => componentNames != null && i < componentNames.Length ? componentNames[i] : i.ToString()));
        }

        static int[] distinct(IEnumerable<int> indices) {
            return indices.Distinct().OrderBy(i => i).ToArray();
        }

        static int[] merge(IMatcher<TEntity>[] matchers) {
            // Matchers with any number of indices are merged here. Entitas throws a
            // MatcherException when a matcher passed to AllOf, AnyOf or NoneOf has other than one
            // index.
            return distinct(matchers.SelectMany(m => m.indices));
        }

        static string[] namesOf(IMatcher<TEntity>[] matchers) {
            return matchers.OfType<Matcher<TEntity>>().Select(m => m.componentNames).FirstOrDefault(n => n != null);
        }
    }
}
