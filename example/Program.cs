/*
 * Plays one session through the Scenes helpers and prints what changed: a tap on the title, a
 * piece dropped away from its shadow and left to slide back, both pieces placed, a mouse drag that
 * turns the camera, the exit button, and the menu once more.
 */
using System;
using UnityEngine;
using static Scenes;

Title title = Menu();
Input.mouseDown = true;
MonoBehaviour.Frame(21);
Console.WriteLine($"title tapped: StartFlag {MainSet.StartFlag}, title shown {GameObject.scene.Contains(title.gameObject)}");

Puzzle p = PuzzleScene();
MonoBehaviour.Frame();
PuzzleDrag piece = p.pieces[0];
Drag(piece, new Vector2(1100, 700));
Console.WriteLine($"missed: sound {p.Sound()}, piece at ({At(piece)}), size {Size(piece)}");
// Sixteen frames of 0.02 s give the missed piece time to get back to its start.
MonoBehaviour.Frame(16);
Console.WriteLine($"slid home: piece at ({At(piece)}), size {Size(piece)}");
for(int i = 0; i < 2; i ++){
	Drag(p.pieces[i], p.shadows[i].transform.position);
	Console.WriteLine($"piece {i+1} placed: sound {p.Sound()}, pieces left {GameSet.clear}, sparkles {p.Sparkles().Length}");
}
Console.WriteLine($"clear: LeftBar {GameObject.FindGameObjectWithTag("LeftBar") != null}, animal plays {p.animal._Animation.playing}");
MouseDrag(640, 100);
Console.WriteLine($"dragged 540 px: camera at ({At(p.animal.camera)})");
p.exit.Exit();
Console.WriteLine($"exit: sound {p.Sound()}, level {Application.loadedLevelName}");
title = Menu();
MonoBehaviour.Frame();
Console.WriteLine($"menu again: title shown {GameObject.scene.Contains(title.gameObject)}");
