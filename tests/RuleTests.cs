/*
 * Checks the weighted random pick, the range of GetInt, and that every MonoBehaviour type in the
 * game assembly has a source file of the same name, as Unity requires.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts.Helpers;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RuleTests
    {
        [Fact]
        public void WeightedPickNeverChoosesAZeroWeightAndGivesNoIndexWhenNothingCanBeChosen()
        {
            // Slots 0 and 2 have zero weight and must never come up. Over 2000 draws, both
            // weighted slots 1 and 3 must appear, because the sorted distinct set has to equal
            // exactly {1, 3}.
            var picks = Enumerable.Range(0, 2000).Select(_ => RandomHelper.WhileCreate(new List<float> { 0, 5, 0, 3 })).ToList();
            Assert.Equal(new[] { 1, 3 }, picks.Distinct().OrderBy(i => i));
            Assert.Equal(-1, RandomHelper.WhileCreate(new List<float>()));
            Assert.Equal(-1, RandomHelper.WhileCreate(new List<float> { 0, 0 }));
            // The upper bound of GetInt is exclusive, so 500 draws from (0, 2) never return 2.
            Assert.DoesNotContain(2, Enumerable.Range(0, 500).Select(_ => RandomHelper.GetInt(0, 2)));
        }

        [Fact]
        public void EachScriptStandsInAFileOfItsOwnNameAsTheEngineFindsIt()
        {
            // Climbs four folders up from the test output directory to reach the src tree.
            string src = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../src"));
            var files = Directory.GetFiles(src, "*.cs", SearchOption.AllDirectories).Select(Path.GetFileNameWithoutExtension);
            var scripts = typeof(GlobalContext).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(MonoBehaviour))).Select(t => t.Name);
            Assert.Empty(scripts.Except(files));
        }
    }
}
