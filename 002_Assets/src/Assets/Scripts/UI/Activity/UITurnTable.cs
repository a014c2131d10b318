/*
 * Reusable wheel spinner. InitTable sets the slot count and speed settings, and RunTable starts a
 * spin toward a slot number and keeps a callback. Update accelerates, slows and then crawls until
 * the angle lands in that slot's window, when StopTable halts the wheel and runs the callback.
 * InitTable must run before RunTable because it creates the stopwatch.
 */
using UnityEngine;
using System;
using System.Diagnostics;

public class UITurnTable : MonoBehaviour {
		
		private int number;
		private int offset;
		private float maxSpeed;
		private float minSpeed;
		private float avgSpeed;
		private float _time;
		private bool _on_off;
		private double mspan;
		private Stopwatch _stopWatch;
		
		private double _delay;
		private float _speed_add;
		private float _speed_cut;

		private int _award_id;
		private int _freetime;
		private Action _callback;
		
		private bool _speedadd = true;
		public Transform Table;
		public Vector3 Quat = new Vector3(0f,0f,0f);
		
		public int Number {
			get {
				return number;
			}
			set {
				number = value;
			}
		}
			
		public int Offset {
			get {
				return offset;
			}
			set {
				// Offset is limited to half a slot's angle; with 8 slots it is capped at 22 (180/8
				// in integer division). Number must already be set and nonzero.
				if (value < (180 / number)){
					offset = value;
				}
				else{
					offset = 180 / number;
				}
			}
		}
			
		public float MaxSpeed{
				get {
				return maxSpeed;
			}
			set {
					// This setter and the speed setters below replace zero or negative values with
					// a default, which is how InitTable(number) gets its fixed settings.
					if (value > 0){
					maxSpeed = value;
					}
					else{
					maxSpeed = 10;
					}
			}				
		}
		
		public float MinSpeed{
				get {
				return minSpeed;
			}
			set {
					if (value > 0){
					minSpeed = value;
					}
					else{
					minSpeed = 2;
					}
			}				
		}
		public float AvgSpeed{
				get {
				return avgSpeed;
			}
			set {
					if (value > 0){
					avgSpeed = value;
					}
					else{
					avgSpeed = 1;
					}
			}				
		}
		
		public double Delay{
				get {
				return _delay;
			}
			set {
					if (value > 0){
					_delay = value;
					}
					else{
					_delay = 1.5;
					}
			}				
		}
		public float Speed_add{
				get {
				return _speed_add;
			}
			set {
					if (value > 0){
					_speed_add = value;
					}
					else{
					_speed_add = 8.0f;
					}
			}				
		}
		
		public float Speed_cut{
				get {
				return _speed_cut;
			}
			set {
					if (value > 0){
					_speed_cut = value;
					}
					else{
					_speed_cut = 2.0f;
					}
			}				
		}

		
		void Update(){
			if (_on_off) {
				// Elapsed seconds are compared unrounded against Delay.
				mspan = _stopWatch.Elapsed.TotalSeconds;
				if (mspan > _delay) {
					_speedadd = false;
				}
				if (_speedadd) {
					if (_time < maxSpeed) {
						_time += Time.deltaTime * _speed_add;
					}
					else{
					_time=maxSpeed;
					}
				}
				else if (_time > 0) {
					// Below MinSpeed the wheel crawls at AvgSpeed per frame until the angle modulo
					// 360 is strictly inside the target window.
					int palpable = (int)Quat.z % 360;
					if (_time < minSpeed) {
						if (palpable > GetAngelLeft() && palpable < GetAngelRight()){
							StopTable();
							_time=0;
						}else{
							_time = avgSpeed;
						}
					}
					else{
						_time-= Time.deltaTime * _speed_cut;
					}
				}
				else{
					StopTable();
					_time=0;
				}
				Quat.z += _time;
				Table.transform.localRotation = Quaternion.Euler(Quat);
			}
		}
		
		/// <summary>
		/// A slot spans 360/number degrees and slot n ends at 360/number*n, so the window is slot n
		/// shrunk by offset at both ends. With 8 slots, offset 10 and slot 3: left = 135-35 = 100
		/// and right = 135-10 = 125.
		/// </summary>
		private int GetAngelLeft() {
			return 360 / number * _award_id - (360 / number - offset);
		}
		private int GetAngelRight() {
			return 360 / number * _award_id - offset;
		}
		
		/// <summary>
		/// The target slot and callback are replaced even during a spin, and a spin already at
		/// MaxSpeed also ends acceleration early.
		/// </summary>
		public void RunTable(int position,Action callback){
			_award_id=position;
			if (_on_off){
				if (_time == maxSpeed){
					_speedadd = false;
				}
				
			}
			else{
				_on_off = true;
				_speedadd=true;
				_stopWatch.Start();
			}
			_callback = callback;
			
		}
		
		/// <summary>
		/// The callback runs on every stop, including one reached without the window check.
		/// </summary>
		public void StopTable(){
			_on_off = false;
			_stopWatch.Reset ();
			_speedadd= false;
			if (_callback != null)
			{
				_callback();
			}
			
		}
		
		public void InitTable(int number, int offset, float maxSpeed, float minSpeed, float avgSpeed,double delay,float speedAdd,float speedCut) {
			Number = number;
			Offset = offset;
			MaxSpeed = maxSpeed;
			MinSpeed = minSpeed;
			AvgSpeed = avgSpeed;
			Delay = delay;
			Speed_add = speedAdd;
			Speed_cut = speedCut;
			_time = 0f;
			Quat.z = 0f;
			_stopWatch = Stopwatch.StartNew ();
			_stopWatch.Reset ();
		}
		
		/// <summary>
		/// Passing zeros makes each setter pick its default: offset 0, top speed 10, crawl
		/// threshold 2, crawl speed 1, 1.5 seconds of acceleration, gain 8 and loss 2.
		/// </summary>
		public void InitTable(int number){
			Number=number;
			Offset = 0;
			MaxSpeed = 0f;
			MinSpeed = 0f;
			AvgSpeed = 0f;
			Delay = 0d;
			Speed_add = 0f;
			Speed_cut = 0f;
			_time = 0f;
			Quat.z = 0f;
			_stopWatch = Stopwatch.StartNew ();
			_stopWatch.Reset ();
		}

}
